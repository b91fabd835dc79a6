/// <summary>
/// Exposes the Unity component SceneLightMap to Lua scripts as a library named "SceneLightMap".
/// Register builds tables of static callbacks, each taking the raw Lua state pointer, and passes
/// them to LuaScriptMgr with MonoBehaviour as the base type. The getters and setters for
/// m_RendererInfo, m_Lightmaps and isOpen share one pattern: take the object in stack slot 1, raise
/// a Lua error if it is missing or destroyed, then read or write the field. Each callback returns
/// how many values it left on the Lua stack: one for the getters, GetClassType and __eq, and zero
/// for the setters, reloadLightMap and the constructor stub.
/// </summary>
public class SceneLightMapWrap {
    public SceneLightMapWrap() {
    }
    /// <summary>
    /// Set once when the class is first used; GetClassType pushes this same Type object on every
    /// call.
    /// </summary>
    private static System.Type classType = typeof(SceneLightMap);
    public static void Register(System.IntPtr L) {
        // The "__eq" entry uses Lua's metamethod name for the == operator, so that operator on
        // these objects is routed to Lua_Eq.
        LuaMethod[] methods = new LuaMethod[]{new LuaMethod("reloadLightMap", new LuaInterface.LuaCSFunction(reloadLightMap)), new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateSceneLightMap)), new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)), new LuaMethod("__eq", new LuaInterface.LuaCSFunction(Lua_Eq))};
        // These three are the only members registered as fields, and each entry pairs the get_ and
        // set_ callback for it.
        LuaField[] fields = new LuaField[]{new LuaField("m_RendererInfo", new LuaInterface.LuaCSFunction(get_m_RendererInfo), new LuaInterface.LuaCSFunction(set_m_RendererInfo)), new LuaField("m_Lightmaps", new LuaInterface.LuaCSFunction(get_m_Lightmaps), new LuaInterface.LuaCSFunction(set_m_Lightmaps)), new LuaField("isOpen", new LuaInterface.LuaCSFunction(get_isOpen), new LuaInterface.LuaCSFunction(set_isOpen))};
        LuaScriptMgr.RegisterLib(L, "SceneLightMap", typeof(SceneLightMap), methods, fields, typeof(UnityEngine.MonoBehaviour));
    }
    /// <summary>
    /// MonoPInvokeCallback marks the method as callable from native code, which ahead-of-time
    /// compiled platforms need for static delegates handed to the Lua C library.
    /// </summary>
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int _CreateSceneLightMap(System.IntPtr L) {
        // Lua code that calls SceneLightMap.New gets this error instead of an instance.
        LuaInterface.LuaDLL.luaL_error(L, "SceneLightMap class does not have a constructor function");
        return 0;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int GetClassType(System.IntPtr L) {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_m_RendererInfo(System.IntPtr L) {
        object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
        SceneLightMap lightMap = (SceneLightMap)luaObject;
        // The cast picks Unity's overloaded ==, so a component that has been destroyed but is
        // still referenced counts as null here, just as a nil value does.
        if ((UnityEngine.Object)lightMap == (UnityEngine.Object)null) {
            LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
            // The message depends on what sits in slot 1: a Lua table gets "unknown member name",
            // and anything else, such as nil, gets "attempt to index ... on a nil value".
            if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name m_RendererInfo");
            } else {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index m_RendererInfo on a nil value");
            }
        }
        // The whole m_RendererInfo array is pushed as a single Lua value, matching the return
        // count of 1.
        LuaScriptMgr.PushArray(L, lightMap.m_RendererInfo);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_m_Lightmaps(System.IntPtr L) {
        object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
        SceneLightMap lightMap = (SceneLightMap)luaObject;
        if ((UnityEngine.Object)lightMap == (UnityEngine.Object)null) {
            LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
            if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name m_Lightmaps");
            } else {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index m_Lightmaps on a nil value");
            }
        }
        LuaScriptMgr.PushArray(L, lightMap.m_Lightmaps);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int get_isOpen(System.IntPtr L) {
        object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
        SceneLightMap lightMap = (SceneLightMap)luaObject;
        if ((UnityEngine.Object)lightMap == (UnityEngine.Object)null) {
            LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
            if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name isOpen");
            } else {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index isOpen on a nil value");
            }
        }
        LuaScriptMgr.Push(L, lightMap.isOpen);
        return 1;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_m_RendererInfo(System.IntPtr L) {
        object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
        SceneLightMap lightMap = (SceneLightMap)luaObject;
        if ((UnityEngine.Object)lightMap == (UnityEngine.Object)null) {
            LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
            if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name m_RendererInfo");
            } else {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index m_RendererInfo on a nil value");
            }
        }
        // Slot 2 is skipped and the new value comes from slot 3, which fits Lua's assignment order
        // of object, key, value. The converted RendererInfo array replaces the field as a whole
        // rather than being merged into it.
        lightMap.m_RendererInfo = LuaScriptMgr.GetArrayObject<SceneLightMap.RendererInfo>(L, 3);
        return 0;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_m_Lightmaps(System.IntPtr L) {
        object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
        SceneLightMap lightMap = (SceneLightMap)luaObject;
        if ((UnityEngine.Object)lightMap == (UnityEngine.Object)null) {
            LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
            if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name m_Lightmaps");
            } else {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index m_Lightmaps on a nil value");
            }
        }
        // Uses the same slot-3 rule, replacing the whole lightmap array with Texture2D elements.
        lightMap.m_Lightmaps = LuaScriptMgr.GetArrayObject<UnityEngine.Texture2D>(L, 3);
        return 0;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int set_isOpen(System.IntPtr L) {
        object luaObject = LuaScriptMgr.GetLuaObject(L, 1);
        SceneLightMap lightMap = (SceneLightMap)luaObject;
        if ((UnityEngine.Object)lightMap == (UnityEngine.Object)null) {
            LuaInterface.LuaTypes luaType = LuaInterface.LuaDLL.lua_type(L, 1);
            if (luaType == LuaInterface.LuaTypes.LUA_TTABLE) {
                LuaInterface.LuaDLL.luaL_error(L, "unknown member name isOpen");
            } else {
                LuaInterface.LuaDLL.luaL_error(L, "attempt to index isOpen on a nil value");
            }
        }
        // The value is read with GetBoolean, and the getter above returns it with Push.
        lightMap.isOpen = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int reloadLightMap(System.IntPtr L) {
        // Exactly one argument is accepted, the component itself, as in a Lua call written
        // obj:reloadLightMap().
        LuaScriptMgr.CheckArgsCount(L, 1);
        SceneLightMap lightMap = (SceneLightMap)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SceneLightMap");
        lightMap.reloadLightMap();
        return 0;
    }
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    private static int Lua_Eq(System.IntPtr L) {
        LuaScriptMgr.CheckArgsCount(L, 2);
        // Both operands go through as, so any value that is not a UnityEngine.Object becomes null
        // instead of throwing.
        UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        // Unity's == compares identity and treats destroyed objects as null. The same component on
        // both sides gives true. A destroyed component compared with a non-Unity value also gives
        // true, since both sides end up null.
        bool equal = left == right;
        LuaScriptMgr.Push(L, equal);
        return 1;
    }
}
