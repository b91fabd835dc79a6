/*
 * Exposes the screenshot singleton to Lua under the name Race.CustomScreenshotManager, with
 * Singleton<CustomScreenshotManager> as its base type. Lua code reaches the object through
 * GetInstance and then calls saveScreenshot on it, because New only raises an error. Each entry
 * point reads its arguments from the Lua stack and returns how many values it pushed.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// 截图管理类的Lua导出
/// </summary>
public class Race_CustomScreenshotManagerWrap
{
    private static Type classType = typeof(Race.CustomScreenshotManager);

    public static void Register(IntPtr L)
    {
        // Each LuaMethod pairs a Lua-side name with the static callback below, and __eq lets Lua's
        // == compare wrapped objects.
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("GetInstance", GetInstance),
            new LuaMethod("saveScreenshot", saveScreenshot),
            new LuaMethod("New", _CreateRace_CustomScreenshotManager),
            new LuaMethod("GetClassType", GetClassType),
            new LuaMethod("__eq", Lua_Eq),
        };

        LuaField[] fields = new LuaField[0];

        LuaScriptMgr.RegisterLib(L, "Race.CustomScreenshotManager", typeof(Race.CustomScreenshotManager), regs, fields, typeof(Race.Singleton<Race.CustomScreenshotManager>));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateRace_CustomScreenshotManager(IntPtr L)
    {
        LuaDLL.luaL_error(L, "Race.CustomScreenshotManager class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetInstance(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 0);
        Race.CustomScreenshotManager instance = Race.CustomScreenshotManager.GetInstance();
        LuaScriptMgr.Push(L, instance);
        return 1;
    }

    /// <summary>
    /// 截图(图片名, 描述, 成功回调)
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int saveScreenshot(IntPtr L)
    {
        // The count of four is the instance in slot 1, then textureName, tilt and the callback,
        // which is what a colon call with three arguments passes.
        LuaScriptMgr.CheckArgsCount(L, 4);
        Race.CustomScreenshotManager obj = (Race.CustomScreenshotManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.CustomScreenshotManager");
        string textureName = LuaScriptMgr.GetLuaString(L, 2);
        string tilt = LuaScriptMgr.GetLuaString(L, 3);
        Race.CustomScreenshotManager.callbackType callback = null;
        LuaTypes funcType = LuaDLL.lua_type(L, 4);

        // A Lua function in slot 4 is wrapped in a closure that calls it with no arguments; any
        // other value is read as an existing callbackType delegate.
        if (funcType != LuaTypes.LUA_TFUNCTION)
        {
            callback = (Race.CustomScreenshotManager.callbackType)LuaScriptMgr.GetNetObject(L, 4, typeof(Race.CustomScreenshotManager.callbackType));
        }
        else
        {
            LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
            callback = () =>
            {
                func.Call();
            };
        }

        obj.saveScreenshot(textureName, tilt, callback);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int Lua_Eq(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        // `as` turns any value that is not a UnityEngine.Object into null, and Unity's == operator
        // then decides equality.
        UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        bool equal = left == right;
        LuaScriptMgr.Push(L, equal);
        return 1;
    }
}
