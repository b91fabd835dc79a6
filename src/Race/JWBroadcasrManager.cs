using System.Collections.Generic;
using LuaInterface;

namespace Race
{
    /// <summary>
    /// Named broadcasts from C# to the Lua listeners registered for each name.
    /// </summary>
    public class JWBroadcasrManager
    {
        public delegate void LuaTableDelegate(LuaTable data);

        private static JWBroadcasrManager instance;
        private Dictionary<string, List<LuaTableDelegate>> listeners = new Dictionary<string, List<LuaTableDelegate>>();

        public static JWBroadcasrManager GetInstance()
        {
            if (instance == null)
            {
                instance = new JWBroadcasrManager();
            }
            return instance;
        }

        public void addListener(string name, LuaTableDelegate listener)
        {
            if (!listeners.ContainsKey(name))
            {
                listeners[name] = new List<LuaTableDelegate>();
            }
            listeners[name].Add(listener);
        }

        /// <summary>
        /// Calls every listener of name, in the order they were added; no listener, no call.
        /// </summary>
        public void Broadcast(string name, LuaTable data)
        {
            if (!listeners.ContainsKey(name))
            {
                return;
            }

            foreach (LuaTableDelegate listener in listeners[name].ToArray())
            {
                listener(data);
            }
        }

        /// <summary>
        /// Drops every listener: they belong to a Lua state that is gone.
        /// </summary>
        public void Clear()
        {
            listeners.Clear();
        }
    }
}
