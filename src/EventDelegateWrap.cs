using System;
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// Binds EventDelegate's Add and Set for Lua: a Lua function joins a callback list that a wrap
/// handed out (a button's onClick, DealUpdate's onUpDate, ...), made into an EventDelegate.Callback
/// by the delegate factory.
/// </summary>
public class EventDelegateWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Add", Add),
			new LuaMethod("Set", Set),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "EventDelegate", typeof(EventDelegate), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Add(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		List<EventDelegate> arg0 = (List<EventDelegate>)LuaScriptMgr.GetNetObject(L, 1, typeof(List<EventDelegate>));
		EventDelegate.Callback arg1 = (EventDelegate.Callback)LuaScriptMgr.GetNetObject(L, 2, typeof(EventDelegate.Callback));
		EventDelegate o = EventDelegate.Add(arg0, arg1);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Set(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		List<EventDelegate> arg0 = (List<EventDelegate>)LuaScriptMgr.GetNetObject(L, 1, typeof(List<EventDelegate>));
		EventDelegate.Callback arg1 = (EventDelegate.Callback)LuaScriptMgr.GetNetObject(L, 2, typeof(EventDelegate.Callback));
		EventDelegate o = EventDelegate.Set(arg0, arg1);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}
}
