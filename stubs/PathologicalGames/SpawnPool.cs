// Stand-in for PathologicalGames' SpawnPool: a pool of prefab instances kept under this object.
// Spawn reuses a despawned instance, else makes one (within the prefab pool's cap); Despawn
// deactivates the instance and keeps it for reuse. The pool registers itself in PoolManager.Pools
// under poolName, or its object's name when that is empty.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public sealed class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        private readonly List<PrefabPool> prefabPools = new List<PrefabPool>();
        private readonly List<AudioSource> sounds = new List<AudioSource>();

        private void Awake()
        {
            if (poolName == "")
            {
                poolName = gameObject.name;
            }
            PoolManager.Pools[poolName] = this;
        }

        private void OnDestroy()
        {
            SpawnPool registered;
            if (PoolManager.Pools.TryGetValue(poolName, out registered) && registered == this)
            {
                PoolManager.Pools.Remove(poolName);
            }
        }

        /// <summary>A spawned sound goes back to the pool once it has stopped playing.</summary>
        private void Update()
        {
            foreach (AudioSource source in sounds.ToArray())
            {
                if (source == null || !source.isPlaying)
                {
                    sounds.Remove(source);
                    if (source != null) Despawn(source.transform);
                }
            }
        }

        public PrefabPool CreatePrefabPool(PrefabPool prefabPool)
        {
            prefabPools.Add(prefabPool);
            for (int i = 0; i < prefabPool.preloadAmount; i++)
            {
                Transform inst = NewInstance(prefabPool);
                inst.gameObject.SetActive(false);
                prefabPool.despawned.Add(inst);
            }
            return prefabPool;
        }

        /// <summary>
        /// Null when the prefab's pool is at its cap without limitFIFO; with it, the oldest live
        /// instance is despawned and spawned again.
        /// </summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            PrefabPool pool = prefabPools.Find(p => p.prefab == prefab);
            if (pool == null)
            {
                pool = CreatePrefabPool(new PrefabPool(prefab));
            }
            Transform inst;
            if (pool.despawned.Count > 0)
            {
                inst = pool.despawned[0];
                pool.despawned.RemoveAt(0);
            }
            else if (pool.limitInstances && pool.spawned.Count >= pool.limitAmount)
            {
                if (!pool.limitFIFO)
                {
                    return null;
                }
                inst = pool.spawned[0];
                pool.spawned.RemoveAt(0);
                inst.gameObject.SetActive(false);
            }
            else
            {
                inst = NewInstance(pool);
            }
            pool.spawned.Add(inst);
            inst.position = pos;
            inst.rotation = rot;
            inst.gameObject.SetActive(true);
            return inst;
        }

        /// <summary>Spawns the sound's object and plays it.</summary>
        public AudioSource Spawn(AudioSource prefab, Vector3 pos, Quaternion rot)
        {
            Transform inst = Spawn(prefab.transform, pos, rot);
            if (inst == null)
            {
                return null;
            }
            AudioSource source = inst.GetComponent<AudioSource>();
            source.Play();
            sounds.Add(source);
            return source;
        }

        public void Despawn(Transform instance)
        {
            foreach (PrefabPool pool in prefabPools)
            {
                if (pool.spawned.Remove(instance))
                {
                    instance.gameObject.SetActive(false);
                    instance.parent = transform;
                    pool.despawned.Add(instance);
                    return;
                }
            }
            Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " was not spawned by this pool");
        }

        private Transform NewInstance(PrefabPool pool)
        {
            Transform inst = Object.Instantiate(pool.prefab.gameObject).transform;
            inst.parent = transform;
            return inst;
        }
    }
}
