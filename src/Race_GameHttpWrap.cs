/*
 * Exposes the GameHttp singleton to Lua as Race.GameHttp. Lua code cannot construct one, since New
 * only raises an error, and instead obtains the shared object through GetInstance, then calls
 * instance methods with colon syntax so the object sits in stack slot 1. Lua hands GameHttpRequest
 * objects to addRequest and receives GameHttpResponse objects from pickupResponse, whose fields
 * Race_GameHttpResponseWrap exposes. The single field, timeDiff, is read and written through a
 * dedicated target helper.
 */
using System;
using LuaInterface;
using Race;
using UnityEngine;

public class Race_GameHttpWrap
{
    /// <summary>
    /// Type object that GetClassType pushes to Lua.
    /// </summary>
    private static Type classType = typeof(GameHttp);

    public static void Register(IntPtr L)
    {
        // Thirteen entries: ten forward to GameHttp, plus New, GetClassType and the __eq
        // metamethod.
        LuaMethod[] methods = new LuaMethod[]
        {
            new LuaMethod("GetInstance", new LuaCSFunction(GetInstance)),
            new LuaMethod("sendRequest", new LuaCSFunction(sendRequest)),
            new LuaMethod("urlRequest", new LuaCSFunction(urlRequest)),
            new LuaMethod("addRequest", new LuaCSFunction(addRequest)),
            new LuaMethod("removeFirstRequest", new LuaCSFunction(removeFirstRequest)),
            new LuaMethod("setUserSid", new LuaCSFunction(setUserSid)),
            new LuaMethod("pickupResponse", new LuaCSFunction(pickupResponse)),
            new LuaMethod("removeAllRequestResponse", new LuaCSFunction(removeAllRequestResponse)),
            new LuaMethod("getServerTime", new LuaCSFunction(getServerTime)),
            new LuaMethod("getSystemTime", new LuaCSFunction(getSystemTime)),
            new LuaMethod("New", new LuaCSFunction(_CreateRace_GameHttp)),
            new LuaMethod("GetClassType", new LuaCSFunction(GetClassType)),
            new LuaMethod("__eq", new LuaCSFunction(Lua_Eq))
        };
        LuaField[] fields = new LuaField[]
        {
            new LuaField("timeDiff", new LuaCSFunction(get_timeDiff), new LuaCSFunction(set_timeDiff))
        };
        // Registered with Singleton<GameHttp> as the base type, unlike the response wrapper, which
        // passes object.
        LuaScriptMgr.RegisterLib(L, "Race.GameHttp", typeof(GameHttp), methods, fields, typeof(Singleton<GameHttp>));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateRace_GameHttp(IntPtr L)
    {
        LuaDLL.luaL_error(L, "Race.GameHttp class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    /// <summary>
    /// Looks up the GameHttp behind stack slot 1 for the timeDiff accessors; a table there reports
    /// an unknown member, and any other value, such as nil, reports an index on nil.
    /// </summary>
    private static GameHttp GetTimeDiffTarget(IntPtr L)
    {
        GameHttp gameHttp = (GameHttp)LuaScriptMgr.GetLuaObject(L, 1);
        if (gameHttp == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);
            if (luaType == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name timeDiff");
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index timeDiff on a nil value");
            }
        }
        return gameHttp;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_timeDiff(IntPtr L)
    {
        GameHttp gameHttp = GetTimeDiffTarget(L);
        LuaScriptMgr.Push(L, gameHttp.timeDiff);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_timeDiff(IntPtr L)
    {
        GameHttp gameHttp = GetTimeDiffTarget(L);
        // The value in slot 3 arrives as a double and is cast to ulong, dropping any fraction, so
        // 250.8 stores 250.
        gameHttp.timeDiff = (ulong)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetInstance(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 0);
        GameHttp gameHttp = GameHttp.GetInstance();
        LuaScriptMgr.Push(L, gameHttp);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int sendRequest(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        GameHttp gameHttp = (GameHttp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameHttp");
        gameHttp.sendRequest();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int urlRequest(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        GameHttp gameHttp = (GameHttp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameHttp");
        bool sendFirst = LuaScriptMgr.GetBoolean(L, 2);
        bool result = gameHttp.urlRequest(sendFirst);
        LuaScriptMgr.Push(L, result);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int addRequest(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        GameHttp gameHttp = (GameHttp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameHttp");
        GameHttpRequest request = (GameHttpRequest)LuaScriptMgr.GetNetObject(L, 2, typeof(GameHttpRequest));
        gameHttp.addRequest(request);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int removeFirstRequest(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        GameHttp gameHttp = (GameHttp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameHttp");
        gameHttp.removeFirstRequest();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int setUserSid(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        // Slot 2 is read with GetLuaString and passed on to setUserSid.
        GameHttp gameHttp = (GameHttp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameHttp");
        string sid = LuaScriptMgr.GetLuaString(L, 2);
        gameHttp.setUserSid(sid);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int pickupResponse(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        GameHttp gameHttp = (GameHttp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameHttp");
        GameHttpResponse response = gameHttp.pickupResponse();
        LuaScriptMgr.PushObject(L, response);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int removeAllRequestResponse(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        GameHttp gameHttp = (GameHttp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameHttp");
        gameHttp.removeAllRequestResponse();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int getServerTime(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        GameHttp gameHttp = (GameHttp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameHttp");
        // The ulong server time is pushed as the single result.
        ulong serverTime = gameHttp.getServerTime();
        LuaScriptMgr.Push(L, serverTime);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int getSystemTime(IntPtr L)
    {
        // Static like GetInstance: it takes zero arguments, is called with a dot, and returns one
        // long.
        LuaScriptMgr.CheckArgsCount(L, 0);
        long systemTime = GameHttp.getSystemTime();
        LuaScriptMgr.Push(L, systemTime);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int Lua_Eq(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        bool equal = left == right;
        LuaScriptMgr.Push(L, equal);
        return 1;
    }
}
