using UnityEngine;
using System.Collections.Generic;

namespace Race
{
    /// <summary>
    /// Keeps each prefab loaded through Utilities by its path, and hands out clones of it.
    /// </summary>
    public class PrefabPool : Singleton<PrefabPool>
    {
        private Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static PrefabPool GetInstance()
        {
            return Singleton<PrefabPool>.Instance;
        }

        /// <summary>
        /// The prefab itself, not an instance; a miss is not kept, so the next call looks again.
        /// </summary>
        public GameObject GetPrefab(string path)
        {
            GameObject prefab;
            if (prefabs.TryGetValue(path, out prefab) && prefab != null)
            {
                return prefab;
            }

            prefab = Utilities.GetPrefab(path);
            if (prefab != null)
            {
                prefabs[path] = prefab;
            }
            return prefab;
        }

        public bool RemovePrefab(string path)
        {
            return prefabs.Remove(path);
        }

        public void Clear()
        {
            prefabs.Clear();
        }

        /// <summary>
        /// A clone placed at the origin of its parent space with no rotation; callers place it.
        /// </summary>
        public GameObject GetPrefabClone(string path)
        {
            GameObject clone = GetPrefabCloneNoChange(path);
            if (clone != null)
            {
                clone.transform.localPosition = Vector3.zero;
                clone.transform.localRotation = Quaternion.identity;
            }
            return clone;
        }

        /// <summary>
        /// A clone that keeps the position and rotation stored in the prefab.
        /// </summary>
        public GameObject GetPrefabCloneNoChange(string path)
        {
            GameObject prefab = GetPrefab(path);
            if (prefab == null)
            {
                Debug.LogError("[PrefabPool] no prefab: " + path);
                return null;
            }
            return Object.Instantiate(prefab);
        }
    }
}
