// Stand-in for UnityEngine.SortingLayer: sorting layer ids by name, from a fixed table of the project's layers.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct SortingLayer
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>
        {
            { "Default", 0 }, { "BattleHp", 1 },
        };

        // An unknown name gives 0, the default layer.
        public static int NameToID(string name)
        {
            int id;
            return name != null && ids.TryGetValue(name, out id) ? id : 0;
        }
    }
}
