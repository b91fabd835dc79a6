/*
 * Exposes GameHttpResponse to Lua as the library Race.GameHttpResponse. Register builds tables of
 * named callbacks and hands them to LuaScriptMgr.RegisterLib, after which Lua calls land in the
 * static functions below. Each field getter and setter first resolves the C# object from Lua stack
 * slot 1 through GetTarget, then copies one field to or from the stack, converting Lua numbers
 * with casts. The static create builds a response from three Lua arguments, while refreshWithData
 * feeds a Lua byte array into an existing response. Each callback returns how many values it left
 * on the Lua stack for the caller.
 */
using System;
using LuaInterface;
using Race;
using Renvonor;

public class Race_GameHttpResponseWrap
{
    /// <summary>
    /// Type object that GetClassType pushes to Lua.
    /// </summary>
    private static Type classType = typeof(GameHttpResponse);

    /// <summary>
    /// Must run against a live Lua state before any script refers to Race.GameHttpResponse, since
    /// the names registered here are the keys Lua code looks up.
    /// </summary>
    public static void Register(IntPtr L)
    {
        // Callable entries: two forward to GameHttpResponse methods, New builds an empty instance,
        // and GetClassType returns the Type.
        LuaMethod[] methods = new LuaMethod[]
        {
            new LuaMethod("create", new LuaCSFunction(create)),
            new LuaMethod("refreshWithData", new LuaCSFunction(refreshWithData)),
            new LuaMethod("New", new LuaCSFunction(_CreateRace_GameHttpResponse)),
            new LuaMethod("GetClassType", new LuaCSFunction(GetClassType))
        };
        // Each field pairs a getter and a setter under the C# field's own name, leading underscore
        // included, so Lua reads and writes response._statusCode directly.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("_statusCode", new LuaCSFunction(get__statusCode), new LuaCSFunction(set__statusCode)),
            new LuaField("_isSucceed", new LuaCSFunction(get__isSucceed), new LuaCSFunction(set__isSucceed)),
            new LuaField("_messageId", new LuaCSFunction(get__messageId), new LuaCSFunction(set__messageId)),
            new LuaField("_binaryValue", new LuaCSFunction(get__binaryValue), new LuaCSFunction(set__binaryValue)),
            new LuaField("_contentLength", new LuaCSFunction(get__contentLength), new LuaCSFunction(set__contentLength)),
            new LuaField("_serverTime", new LuaCSFunction(get__serverTime), new LuaCSFunction(set__serverTime)),
            new LuaField("_resultState", new LuaCSFunction(get__resultState), new LuaCSFunction(set__resultState)),
            new LuaField("_stateDesc", new LuaCSFunction(get__stateDesc), new LuaCSFunction(set__stateDesc)),
            new LuaField("_lastRsyncDt", new LuaCSFunction(get__lastRsyncDt), new LuaCSFunction(set__lastRsyncDt)),
            new LuaField("_refreshType", new LuaCSFunction(get__refreshType), new LuaCSFunction(set__refreshType))
        };
        // Registers the library under the dotted name Lua code uses, with object given as the base
        // type.
        LuaScriptMgr.RegisterLib(L, "Race.GameHttpResponse", typeof(GameHttpResponse), methods, fields, typeof(object));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateRace_GameHttpResponse(IntPtr L)
    {
        int argCount = LuaDLL.lua_gettop(L);
        if (argCount == 0)
        {
            GameHttpResponse response = new GameHttpResponse();
            LuaScriptMgr.PushObject(L, response);
            return 1;
        }
        LuaDLL.luaL_error(L, "invalid arguments to method: Race.GameHttpResponse.New");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    /// <summary>
    /// Shared by every field accessor: it fetches the C# object from stack slot 1 and, if none is
    /// found, raises a Lua error naming memberName. A table in slot 1 means Lua indexed something
    /// that is not a wrapped response, so the message says the member is unknown; any other value,
    /// such as nil, gets the nil-index message.
    /// </summary>
    private static GameHttpResponse GetTarget(IntPtr L, string memberName)
    {
        GameHttpResponse response = (GameHttpResponse)LuaScriptMgr.GetLuaObject(L, 1);
        if (response == null)
        {
            LuaTypes luaType = LuaDLL.lua_type(L, 1);
            if (luaType == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name " + memberName);
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index " + memberName + " on a nil value");
            }
        }
        return response;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get__statusCode(IntPtr L)
    {
        GameHttpResponse response = GetTarget(L, "_statusCode");
        LuaScriptMgr.Push(L, response._statusCode);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get__isSucceed(IntPtr L)
    {
        GameHttpResponse response = GetTarget(L, "_isSucceed");
        LuaScriptMgr.Push(L, response._isSucceed);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get__messageId(IntPtr L)
    {
        GameHttpResponse response = GetTarget(L, "_messageId");
        LuaScriptMgr.Push(L, response._messageId);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get__binaryValue(IntPtr L)
    {
        GameHttpResponse response = GetTarget(L, "_binaryValue");
        LuaScriptMgr.PushObject(L, response._binaryValue);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get__contentLength(IntPtr L)
    {
        GameHttpResponse response = GetTarget(L, "_contentLength");
        LuaScriptMgr.Push(L, response._contentLength);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get__serverTime(IntPtr L)
    {
        GameHttpResponse response = GetTarget(L, "_serverTime");
        LuaScriptMgr.Push(L, response._serverTime);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get__resultState(IntPtr L)
    {
        GameHttpResponse response = GetTarget(L, "_resultState");
        LuaScriptMgr.Push(L, response._resultState);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get__stateDesc(IntPtr L)
    {
        GameHttpResponse response = GetTarget(L, "_stateDesc");
        LuaScriptMgr.Push(L, response._stateDesc);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get__lastRsyncDt(IntPtr L)
    {
        GameHttpResponse response = GetTarget(L, "_lastRsyncDt");
        LuaScriptMgr.Push(L, response._lastRsyncDt);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get__refreshType(IntPtr L)
    {
        GameHttpResponse response = GetTarget(L, "_refreshType");
        LuaScriptMgr.Push(L, response._refreshType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set__statusCode(IntPtr L)
    {
        GameHttpResponse response = GetTarget(L, "_statusCode");
        response._statusCode = (long)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set__isSucceed(IntPtr L)
    {
        GameHttpResponse response = GetTarget(L, "_isSucceed");
        response._isSucceed = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set__messageId(IntPtr L)
    {
        // The uint cast drops the fraction the same way, so 12.7 becomes 12.
        GameHttpResponse response = GetTarget(L, "_messageId");
        response._messageId = (uint)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set__binaryValue(IntPtr L)
    {
        // Slot 3 is fetched through GetNetObject, which is given SReader as the expected type,
        // before the cast.
        GameHttpResponse response = GetTarget(L, "_binaryValue");
        response._binaryValue = (SReader)LuaScriptMgr.GetNetObject(L, 3, typeof(SReader));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set__contentLength(IntPtr L)
    {
        GameHttpResponse response = GetTarget(L, "_contentLength");
        response._contentLength = (uint)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set__serverTime(IntPtr L)
    {
        GameHttpResponse response = GetTarget(L, "_serverTime");
        response._serverTime = (long)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set__resultState(IntPtr L)
    {
        GameHttpResponse response = GetTarget(L, "_resultState");
        response._resultState = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set__stateDesc(IntPtr L)
    {
        // Read with GetString, so the stored description comes directly from the Lua value in slot
        // 3.
        GameHttpResponse response = GetTarget(L, "_stateDesc");
        response._stateDesc = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set__lastRsyncDt(IntPtr L)
    {
        GameHttpResponse response = GetTarget(L, "_lastRsyncDt");
        response._lastRsyncDt = (long)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set__refreshType(IntPtr L)
    {
        GameHttpResponse response = GetTarget(L, "_refreshType");
        response._refreshType = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int create(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 3);
        uint messageId = (uint)LuaScriptMgr.GetNumber(L, 1);
        long statusCode = (long)LuaScriptMgr.GetNumber(L, 2);
        bool isSucceed = LuaScriptMgr.GetBoolean(L, 3);
        GameHttpResponse response = GameHttpResponse.create(messageId, statusCode, isSucceed);
        LuaScriptMgr.PushObject(L, response);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int refreshWithData(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        GameHttpResponse response = (GameHttpResponse)LuaScriptMgr.GetNetObjectSelf(L, 1, "Race.GameHttpResponse");
        byte[] data = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
        response.refreshWithData(data);
        return 0;
    }
}
