/*
 * Holds only a delegate type, for callbacks that are handed a prefab GameObject.
 */
using UnityEngine;

namespace Race
{
    public class JWAsyncLoadPrefab
    {
        public delegate void PrefabDelegate(GameObject prefab);
    }
}
