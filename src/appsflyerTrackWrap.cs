/*
 * Exposes appsflyerTrack to Lua under the name appsflyerTrack as a plain .NET object rather than a
 * Unity object, so instances are pushed with PushObject and recovered with GetNetObjectSelf.
 * Register maps each Lua name to a static callback. Every tracking callback takes the receiver
 * from stack slot 1, reads a number from slot 2 where needed, calls the matching C# method and
 * returns 0 because it pushes nothing. Scripts obtain an object through Instance or New, then call
 * the tracking methods on it with colon syntax.
 */
using System;
using LuaInterface;

public class appsflyerTrackWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Instance", Instance), 
			new LuaMethod("startTrack", startTrack), 
			new LuaMethod("registerTrack", registerTrack), 
			new LuaMethod("createCharactorTrack", createCharactorTrack), 
			new LuaMethod("finishGuideTrack", finishGuideTrack), 
			new LuaMethod("firstPayTrack", firstPayTrack), 
			new LuaMethod("purchaseTrack", purchaseTrack), 
			new LuaMethod("gradeUpTrack", gradeUpTrack), 
			new LuaMethod("chapterPassTrack", chapterPassTrack), 
			new LuaMethod("vipUpTrack", vipUpTrack), 
			new LuaMethod("New", _CreateappsflyerTrack), 
			new LuaMethod("GetClassType", GetClassType)
		};

		LuaField[] fields = new LuaField[0];

		// typeof(object) is given as the base type, and no fields are registered.
		LuaScriptMgr.RegisterLib(L, "appsflyerTrack", typeof(appsflyerTrack), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateappsflyerTrack(IntPtr L)
	{
		// lua_gettop gives how many arguments were passed. New accepts only zero: New() returns a
		// freshly constructed object, while New(5) raises a Lua error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			appsflyerTrack obj = new appsflyerTrack();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: appsflyerTrack.New");
			return 0;
		}
	}
	
	static Type classType = typeof(appsflyerTrack);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Instance(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// global:: pins the name to the top-level appsflyerTrack type.
		appsflyerTrack obj = global::appsflyerTrack.Instance();
		LuaScriptMgr.PushObject(L, obj);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int startTrack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		appsflyerTrack obj = (appsflyerTrack)LuaScriptMgr.GetNetObjectSelf(L, 1, "appsflyerTrack");
		// Only the receiver is read from the stack, since the method takes no arguments;
		// registerTrack, createCharactorTrack and finishGuideTrack follow the same pattern.
		obj.startTrack();
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int registerTrack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		appsflyerTrack obj = (appsflyerTrack)LuaScriptMgr.GetNetObjectSelf(L, 1, "appsflyerTrack");
		obj.registerTrack();
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int createCharactorTrack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		appsflyerTrack obj = (appsflyerTrack)LuaScriptMgr.GetNetObjectSelf(L, 1, "appsflyerTrack");
		obj.createCharactorTrack();
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int finishGuideTrack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		appsflyerTrack obj = (appsflyerTrack)LuaScriptMgr.GetNetObjectSelf(L, 1, "appsflyerTrack");
		obj.finishGuideTrack();
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int firstPayTrack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		appsflyerTrack obj = (appsflyerTrack)LuaScriptMgr.GetNetObjectSelf(L, 1, "appsflyerTrack");
		// Lua numbers arrive as double and are narrowed to float here, so a value such as 0.1
		// keeps only single precision. purchaseTrack narrows its argument the same way.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.firstPayTrack(arg0);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int purchaseTrack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		appsflyerTrack obj = (appsflyerTrack)LuaScriptMgr.GetNetObjectSelf(L, 1, "appsflyerTrack");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.purchaseTrack(arg0);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int gradeUpTrack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		appsflyerTrack obj = (appsflyerTrack)LuaScriptMgr.GetNetObjectSelf(L, 1, "appsflyerTrack");
		// The cast to int drops the fractional part toward zero, so a value passed as 12.9 becomes
		// 12. chapterPassTrack and vipUpTrack convert their argument the same way.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.gradeUpTrack(arg0);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int chapterPassTrack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		appsflyerTrack obj = (appsflyerTrack)LuaScriptMgr.GetNetObjectSelf(L, 1, "appsflyerTrack");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.chapterPassTrack(arg0);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int vipUpTrack(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		appsflyerTrack obj = (appsflyerTrack)LuaScriptMgr.GetNetObjectSelf(L, 1, "appsflyerTrack");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.vipUpTrack(arg0);
		return 0;
	}
}
