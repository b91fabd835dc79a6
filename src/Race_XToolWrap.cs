/*
 * Exposes static helpers of Race.XTool to Lua under the name "Race.XTool". Register builds an
 * array of LuaMethod bindings and passes it to LuaScriptMgr.RegisterLib, with
 * Race.Singleton<Race.XTool> as the base type. Each binding reads its arguments from the Lua stack
 * by position, calls the matching XTool method, pushes any result, and returns how many values it
 * pushed. Register must run on a Lua state before scripts can call these functions.
 */
using UnityEngine;
using System;
using LitJson;
using ICSharpCode.SharpZipLib.Zip;
using Race;
using LuaInterface;

public class Race_XToolWrap
{
    public Race_XToolWrap() { }
    /// <summary>
    /// Cached Type that GetClassType pushes, so Lua can obtain the wrapped type.
    /// </summary>
    static System.Type classType = typeof(Race.XTool);

    public static void Register(System.IntPtr L)
    {
        LuaMethod[] methods = new LuaMethod[]
        {
            //methods array
            new LuaMethod("GetNameInPath", new LuaCSFunction(GetNameInPath)),
            new LuaMethod("DelayCall", new LuaCSFunction(DelayCall)),
            new LuaMethod("getScreenPosFromWorld", new LuaCSFunction(getScreenPosFromWorld)),
            new LuaMethod("setParticleScale", new LuaCSFunction(setParticleScale)),
            new LuaMethod("stopParticle", new LuaCSFunction(stopParticle)),
            new LuaMethod("New", new LuaCSFunction(_CreateRace_XTool)),
			new LuaMethod("GetClassType", new LuaCSFunction(GetClassType)),
            new LuaMethod("__eq", new LuaCSFunction(Lua_Eq)),
        };

        // No fields are exposed, so Lua sees only the methods listed above.
        LuaField[] fields = new LuaField[]
        {
            //field array
        };

        LuaScriptMgr.RegisterLib(L, "Race.XTool", typeof(Race.XTool), methods, fields, 
            typeof(Race.Singleton<Race.XTool>));
    }

    /// <summary>
    /// The attribute lets this static method be handed to native Lua as a callback under AOT
    /// compilation, and every binding in this class carries it.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateRace_XTool(System.IntPtr L)
    {
        // Calling New on this library raises a Lua error instead of creating an object, and the 0
        // return means no value is pushed.
        LuaDLL.luaL_error(L, "Race.XTool class does not have a constructor function");
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetNameInPath(System.IntPtr L)
    {
        // The return value of each binding is the number of results left on the Lua stack; here
        // that is one string.
        LuaScriptMgr.CheckArgsCount(L, 1);
        string arg0 = LuaScriptMgr.GetLuaString(L, 1);
        string o = Race.XTool.GetNameInPath(arg0);
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int DelayCall(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        // Lua numbers arrive as doubles and are narrowed to float for the delay. The second
        // argument must be a Lua function, which is kept as a LuaFunction reference so it can be
        // called later.
        float arg0 = (float)LuaScriptMgr.GetNumber(L, 1);
        LuaFunction arg1 = LuaScriptMgr.GetLuaFunction(L, 2);
        Race.XTool.DelayCall(arg0, arg1);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int getScreenPosFromWorld(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 4);
        // Arguments are read in a fixed order: the UIRoot, two Cameras, then the Transform. The
        // resulting Vector3 is pushed as one return value.
        UIRoot arg0 = (UIRoot)LuaScriptMgr.GetUnityObject(L, 1, typeof(UIRoot));
        Camera arg1 = (Camera)LuaScriptMgr.GetUnityObject(L, 2, typeof(Camera));
        Camera arg2 = (Camera)LuaScriptMgr.GetUnityObject(L, 3, typeof(Camera));
        Transform arg3 = (Transform)LuaScriptMgr.GetUnityObject(L, 4, typeof(Transform));
        UnityEngine.Vector3 o = Race.XTool.getScreenPosFromWorld(arg0, arg1, arg2, arg3);
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int setParticleScale(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 3);
        GameObject arg0 = (GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(GameObject));
        float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
        bool arg2 = LuaScriptMgr.GetBoolean(L, 3);
        Race.XTool.setParticleScale(arg0, arg1, arg2);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int stopParticle(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        GameObject arg0 = (GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(GameObject));
        bool arg1 = LuaScriptMgr.GetBoolean(L, 2);
        Race.XTool.stopParticle(arg0, arg1);
        return 0;
    }

	/// <summary>
	/// Bound as the __eq metamethod. Both operands are cast with as, so any value that is not a
	/// UnityEngine.Object becomes null. Unity's overloaded == then decides the result, and it
	/// treats a destroyed object as equal to null.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool b = obj1 == obj2;
		LuaScriptMgr.Push(L,b);
		return 1;
	}
}
