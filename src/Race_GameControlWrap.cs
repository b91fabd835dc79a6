/*
 * Binds the GameControl singleton and its LogType enum to Lua. Race_GameControlWrap.Register
 * publishes fifteen methods and four field accessors under Race.GameControl. Each instance-method
 * wrapper checks the argument count, takes the instance from slot 1, reads any further arguments,
 * forwards the call and pushes the result. The field getters and setters share GetFieldOwner,
 * which finds the instance and raises a Lua error when it is missing. Race_GameControl_LogTypeWrap
 * publishes one getter per enum member plus IntToEnum, which turns a plain number into the LogType
 * that logToServer reads.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// 游戏控制类的Lua导出
/// </summary>
public class Race_GameControlWrap
{
    private static Type classType = typeof(Race.GameControl);

    public static void Register(IntPtr L)
    {
        // Lua names match the C# members one to one, so a Lua call such as
        // GameControl.GetInstance():setKey(name) lands in the wrapper of the same name.
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("GetInstance", GetInstance),
            new LuaMethod("init", init),
            new LuaMethod("getNetworkType", getNetworkType),
            new LuaMethod("getDeviceInfo", getDeviceInfo),
            new LuaMethod("getDeviceId", getDeviceId),
            new LuaMethod("setRenderLevel", setRenderLevel),
            new LuaMethod("defaultRenderLevel", defaultRenderLevel),
            new LuaMethod("setting", setting),
            new LuaMethod("isKey", isKey),
            new LuaMethod("setKey", setKey),
            new LuaMethod("clearKey", clearKey),
            new LuaMethod("logToServer", logToServer),
            new LuaMethod("New", _CreateRace_GameControl),
            new LuaMethod("GetClassType", GetClassType),
            new LuaMethod("__eq", Lua_Eq),
        };

        // Fields are exposed as getter/setter pairs that write straight to the public fields and
        // skip all method logic. Assigning gameRenderLevel here changes the level for this run
        // but, unlike setRenderLevel, stores nothing in PlayerPrefs.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("gameRenderLevel", get_gameRenderLevel, set_gameRenderLevel),
            new LuaField("isGetWinSize", get_isGetWinSize, set_isGetWinSize),
            new LuaField("deviceWidth", get_deviceWidth, set_deviceWidth),
            new LuaField("deviceHeight", get_deviceHeight, set_deviceHeight),
        };

        LuaScriptMgr.RegisterLib(L, "Race.GameControl", typeof(Race.GameControl), regs, fields, typeof(Race.Singleton<Race.GameControl>));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateRace_GameControl(IntPtr L)
    {
        // The object is only reached through GetInstance, so Lua's New just raises an error.
        LuaDLL.luaL_error(L, "Race.GameControl class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetClassType(IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    // 取得字段所属对象, 对象为空时报错
    private static Race.GameControl GetFieldOwner(IntPtr L, string name)
    {
        // Field accessors receive the owner in slot 1; when no object is found, the Lua error text
        // depends on what slot 1 holds.
        object o = LuaScriptMgr.GetLuaObject(L, 1);
        Race.GameControl obj = (Race.GameControl)o;

        if (obj == null)
        {
            LuaTypes types = LuaDLL.lua_type(L, 1);

            // A table in slot 1 gets the unknown-member message; any other type, nil included,
            // gets the nil-index message.
            if (types == LuaTypes.LUA_TTABLE)
            {
                LuaDLL.luaL_error(L, "unknown member name " + name);
            }
            else
            {
                LuaDLL.luaL_error(L, "attempt to index " + name + " on a nil value");
            }
        }

        return obj;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_gameRenderLevel(IntPtr L)
    {
        Race.GameControl obj = GetFieldOwner(L, "gameRenderLevel");
        LuaScriptMgr.Push(L, obj.gameRenderLevel);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_isGetWinSize(IntPtr L)
    {
        Race.GameControl obj = GetFieldOwner(L, "isGetWinSize");
        LuaScriptMgr.Push(L, obj.isGetWinSize);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_deviceWidth(IntPtr L)
    {
        // deviceWidth and deviceHeight are filled by init, and only on a call made while
        // isGetWinSize is still false.
        Race.GameControl obj = GetFieldOwner(L, "deviceWidth");
        LuaScriptMgr.Push(L, obj.deviceWidth);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_deviceHeight(IntPtr L)
    {
        Race.GameControl obj = GetFieldOwner(L, "deviceHeight");
        LuaScriptMgr.Push(L, obj.deviceHeight);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_gameRenderLevel(IntPtr L)
    {
        Race.GameControl obj = GetFieldOwner(L, "gameRenderLevel");
        // The value sits in slot 3, with the owner in slot 1, and is read as a RenderLevel .NET
        // object; the write only changes the field.
        obj.gameRenderLevel = (Race.GameControl.RenderLevel)LuaScriptMgr.GetNetObject(L, 3, typeof(Race.GameControl.RenderLevel));
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_isGetWinSize(IntPtr L)
    {
        Race.GameControl obj = GetFieldOwner(L, "isGetWinSize");
        // Setting isGetWinSize back to false lets the next init call read Screen.width and
        // Screen.height again.
        obj.isGetWinSize = LuaScriptMgr.GetBoolean(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_deviceWidth(IntPtr L)
    {
        Race.GameControl obj = GetFieldOwner(L, "deviceWidth");
        // The Lua number is cast to int, so 1080.9 becomes 1080.
        obj.deviceWidth = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_deviceHeight(IntPtr L)
    {
        Race.GameControl obj = GetFieldOwner(L, "deviceHeight");
        obj.deviceHeight = (int)LuaScriptMgr.GetNumber(L, 3);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetInstance(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 0);
        // Takes no arguments, so Lua calls it with a dot, not a colon.
        Race.GameControl instance = Race.GameControl.GetInstance();
        LuaScriptMgr.Push(L, instance);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int init(IntPtr L)
    {
        // A count of 1 is the instance alone, as passed by a colon call like gc:init().
        LuaScriptMgr.CheckArgsCount(L, 1);
        Race.GameControl obj = (Race.GameControl)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameControl");
        obj.init();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int getNetworkType(IntPtr L)
    {
        // Pushes the string built by getNetworkType: "wifi" when any network is available,
        // otherwise "none".
        LuaScriptMgr.CheckArgsCount(L, 1);
        Race.GameControl obj = (Race.GameControl)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameControl");
        string type = obj.getNetworkType();
        LuaScriptMgr.Push(L, type);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int getDeviceInfo(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Race.GameControl obj = (Race.GameControl)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameControl");
        // The result joins the device model, the operating system and the memory size with |, so
        // Lua can split it on that character.
        string info = obj.getDeviceInfo();
        LuaScriptMgr.Push(L, info);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int getDeviceId(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Race.GameControl obj = (Race.GameControl)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameControl");
        string deviceId = obj.getDeviceId();
        LuaScriptMgr.Push(L, deviceId);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int setRenderLevel(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        Race.GameControl obj = (Race.GameControl)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameControl");
        // The Lua number is truncated to int before setRenderLevel casts it: 1 and 1.5 both give
        // middle, and that int is also what PlayerPrefs stores.
        int level = (int)LuaScriptMgr.GetNumber(L, 2);
        obj.setRenderLevel(level);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int defaultRenderLevel(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Race.GameControl obj = (Race.GameControl)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameControl");
        // Sets middle on mobile platforms and high elsewhere, changing only the in-memory level
        // without writing PlayerPrefs.
        obj.defaultRenderLevel();
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int setting(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        Race.GameControl obj = (Race.GameControl)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameControl");
        // setting uses the current level as the PlayerPrefs fallback, so if nothing was saved the
        // level stays unchanged. Call defaultRenderLevel first so that the device default applies
        // when no choice is stored.
        obj.setting();
        return 0;
    }

    // 检查key值
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int isKey(IntPtr L)
    {
        // Reports only whether the key exists; setKey always writes 1, so the stored value is
        // never read.
        LuaScriptMgr.CheckArgsCount(L, 2);
        Race.GameControl obj = (Race.GameControl)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameControl");
        string key = LuaScriptMgr.GetLuaString(L, 2);
        bool has = obj.isKey(key);
        LuaScriptMgr.Push(L, has);
        return 1;
    }

    // 设置key值
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int setKey(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        Race.GameControl obj = (Race.GameControl)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameControl");
        string key = LuaScriptMgr.GetLuaString(L, 2);
        obj.setKey(key);
        return 0;
    }

    // 清空key值
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int clearKey(IntPtr L)
    {
        // Deletes the key and saves at once, so isKey returns false for it afterwards.
        LuaScriptMgr.CheckArgsCount(L, 2);
        Race.GameControl obj = (Race.GameControl)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameControl");
        string key = LuaScriptMgr.GetLuaString(L, 2);
        obj.clearKey(key);
        return 0;
    }

    //日志发送到服务器
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int logToServer(IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        Race.GameControl obj = (Race.GameControl)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameControl");
        // Slot 2 is read as a LogType object, which Lua gets from the LogType table entries or
        // from IntToEnum. The send does not wait for the server, whether or not LOG_SERVER_URL is
        // set.
        Race.GameControl.LogType type = (Race.GameControl.LogType)LuaScriptMgr.GetNetObject(L, 2, typeof(Race.GameControl.LogType));
        obj.logToServer(type);
        return 0;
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

/// <summary>
/// 日志发送枚举的Lua导出
/// </summary>
public class Race_GameControl_LogTypeWrap
{
    /// <summary>
    /// One getter per LogType member in declaration order, each pushing that constant, plus
    /// IntToEnum for numeric values.
    /// </summary>
    private static LuaMethod[] enums = new LuaMethod[]
    {
        new LuaMethod("openGame", GetopenGame),
        new LuaMethod("checkVersionStart", GetcheckVersionStart),
        new LuaMethod("checkVersionEnd", GetcheckVersionEnd),
        new LuaMethod("loadLuaEnd", GetloadLuaEnd),
        new LuaMethod("enterRegView", GetenterRegView),
        new LuaMethod("receiveReg", GetreceiveReg),
        new LuaMethod("receiveRegFail", GetreceiveRegFail),
        new LuaMethod("enterLoginView", GetenterLoginView),
        new LuaMethod("IntToEnum", IntToEnum),
    };

    public static void Register(IntPtr L)
    {
        LuaScriptMgr.RegisterLib(L, "Race.GameControl.LogType", typeof(Race.GameControl.LogType), enums);
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetopenGame(IntPtr L)
    {
        LuaScriptMgr.Push(L, Race.GameControl.LogType.openGame);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetcheckVersionStart(IntPtr L)
    {
        LuaScriptMgr.Push(L, Race.GameControl.LogType.checkVersionStart);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetcheckVersionEnd(IntPtr L)
    {
        LuaScriptMgr.Push(L, Race.GameControl.LogType.checkVersionEnd);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetloadLuaEnd(IntPtr L)
    {
        LuaScriptMgr.Push(L, Race.GameControl.LogType.loadLuaEnd);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetenterRegView(IntPtr L)
    {
        LuaScriptMgr.Push(L, Race.GameControl.LogType.enterRegView);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetreceiveReg(IntPtr L)
    {
        LuaScriptMgr.Push(L, Race.GameControl.LogType.receiveReg);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetreceiveRegFail(IntPtr L)
    {
        LuaScriptMgr.Push(L, Race.GameControl.LogType.receiveRegFail);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int GetenterLoginView(IntPtr L)
    {
        LuaScriptMgr.Push(L, Race.GameControl.LogType.enterLoginView);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int IntToEnum(IntPtr L)
    {
        // The number in slot 1 is truncated and cast without a lookup: 3 gives loadLuaEnd and 7
        // gives enterLoginView, following declaration order from openGame at 0.
        int value = (int)LuaDLL.lua_tonumber(L, 1);
        Race.GameControl.LogType type = (Race.GameControl.LogType)value;
        LuaScriptMgr.Push(L, type);
        return 1;
    }
}
