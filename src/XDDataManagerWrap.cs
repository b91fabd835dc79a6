/*
 * Exposes XDDataManager to Lua under the table name XDDataManager. Register binds each Lua-visible
 * name to a static callback, and each callback reads its arguments from the Lua stack, forwards
 * them to the C# object and returns the count of values it pushed. Scripts get the shared object
 * through GetInstance, then call saveXDData or getXDData on it with colon syntax, so stack slot 1
 * holds that object.
 */
using System;
using LuaInterface;

public class XDDataManagerWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetInstance", GetInstance), 
			new LuaMethod("saveXDData", saveXDData), 
			new LuaMethod("getXDData", getXDData), 
			new LuaMethod("New", _CreateXDDataManager), 
			new LuaMethod("GetClassType", GetClassType), 
			new LuaMethod("__eq", Lua_Eq)
		};

		LuaField[] fields = new LuaField[0];

		// No fields are exposed, and Race.Singleton<XDDataManager> is passed as the base type.
		LuaScriptMgr.RegisterLib(L, "XDDataManager", typeof(XDDataManager), regs, fields, typeof(Race.Singleton<XDDataManager>));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateXDDataManager(IntPtr L)
	{
		// New raises a Lua error instead of constructing, so this wrapper leaves GetInstance as
		// the only way for Lua to reach an object.
		LuaDLL.luaL_error(L, "XDDataManager class does not have a constructor function");
		return 0;
	}
	
	static Type classType = typeof(XDDataManager);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInstance(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		XDDataManager obj = XDDataManager.GetInstance();
		LuaScriptMgr.Push(L, (UnityEngine.Object)obj);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int saveXDData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		// Slot 1 is the receiver from a colon call, slots 2 and 3 are strings, and slot 4 is a Lua
		// table. getXDData reads the same layout, and both return 0 because they push nothing.
		XDDataManager obj = (XDDataManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "XDDataManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		LuaTable arg2 = LuaScriptMgr.GetLuaTable(L, 4);
		obj.saveXDData(arg0, arg1, arg2);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getXDData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		XDDataManager obj = (XDDataManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "XDDataManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		LuaTable arg2 = LuaScriptMgr.GetLuaTable(L, 4);
		obj.getXDData(arg0, arg1, arg2);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
