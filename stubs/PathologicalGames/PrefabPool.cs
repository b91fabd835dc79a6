// Stand-in for PathologicalGames' PrefabPool: how a SpawnPool handles the instances of one prefab
// (preloading, an optional cap, at the cap reusing the oldest when limitFIFO is set), and those
// instances. Nothing is culled here, so cullDespawned is only kept.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;
        public bool limitInstances = false;
        public int limitAmount = 100;
        public bool limitFIFO = false;
        public bool cullDespawned = false;

        internal readonly List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }
    }
}
