/*
 * Exposes NotificationManager to Lua as static functions only, with no fields and object as its
 * base type. Lua gets the shared instance through Instance, then passes it in slot 1 to the other
 * methods. Each wrapper checks the exact argument count, converts the Lua values to .NET types and
 * forwards the call, returning no results to Lua.
 */
using System;
using LuaInterface;

public class NotificationManagerWrap
{
	public NotificationManagerWrap() { }
	private static Type classType = typeof(NotificationManager);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Instance", Instance),
			new LuaMethod("registerNF", registerNF),
			new LuaMethod("Unregister", Unregister),
			new LuaMethod("ClearAll", ClearAll),
			new LuaMethod("registerNotification", registerNotification),
			new LuaMethod("Dispose", Dispose),
			new LuaMethod("New", _CreateNotificationManager),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "NotificationManager", typeof(NotificationManager), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateNotificationManager(IntPtr L)
	{
		LuaDLL.luaL_error(L, "NotificationManager class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Instance(IntPtr L)
	{
		// Zero arguments are allowed, so this is called with a dot, as in
		// NotificationManager.Instance(), not with a colon.
		LuaScriptMgr.CheckArgsCount(L, 0);
		NotificationManager o = NotificationManager.Instance();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int registerNF(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 7);
		// Seven arguments, counting self. Lua numbers arrive as double and the (int) casts
		// truncate toward zero, so an id of 3.9 becomes 3.
		NotificationManager obj = (NotificationManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "NotificationManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		// Unlike registerNotification, slot 5 must hold a boxed DateTime object rather than a Lua
		// number.
		DateTime arg3 = (DateTime)LuaScriptMgr.GetNetObject(L, 5, typeof(DateTime));
		bool arg4 = LuaScriptMgr.GetBoolean(L, 6);
		int arg5 = (int)LuaScriptMgr.GetNumber(L, 7);
		obj.registerNF(arg0, arg1, arg2, arg3, arg4, arg5);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Unregister(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		NotificationManager obj = (NotificationManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "NotificationManager");
		// The id is truncated to int the same way as in registerNF.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.Unregister(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearAll(IntPtr L)
	{
		// A count of 1 means the only argument is self, so Lua calls this with a colon.
		LuaScriptMgr.CheckArgsCount(L, 1);
		NotificationManager obj = (NotificationManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "NotificationManager");
		obj.ClearAll();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int registerNotification(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 7);
		NotificationManager obj = (NotificationManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "NotificationManager");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		// Here slot 5 is read as a plain double and passed on untruncated. Only the slot 2 and
		// slot 7 numbers are cast to int.
		double arg3 = LuaScriptMgr.GetNumber(L, 5);
		bool arg4 = LuaScriptMgr.GetBoolean(L, 6);
		int arg5 = (int)LuaScriptMgr.GetNumber(L, 7);
		obj.registerNotification(arg0, arg1, arg2, arg3, arg4, arg5);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		// Takes only self, like ClearAll, and forwards straight to the instance's Dispose.
		LuaScriptMgr.CheckArgsCount(L, 1);
		NotificationManager obj = (NotificationManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "NotificationManager");
		obj.Dispose();
		return 0;
	}
}
