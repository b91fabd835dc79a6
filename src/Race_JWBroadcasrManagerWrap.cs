/*
 * Register publishes the listed callbacks under Race.JWBroadcasrManager with object as the base
 * type. The manager travels as a plain .NET object: GetInstance pushes it with PushObject, and
 * each method takes it back from slot 1 with GetNetObjectSelf. Each method checks its argument
 * count first, and self is counted, so a count of three means self plus two arguments.
 */
using System;
using Race;
using LuaInterface;

/// <summary>
/// Lets Lua register listeners for Race.JWBroadcasrManager's named broadcasts; scripts reach the
/// manager through GetInstance(), as "New" raises an error.
/// </summary>
public class Race_JWBroadcasrManagerWrap
{
	static Type classType = typeof(JWBroadcasrManager);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetInstance", GetInstance),
			new LuaMethod("addListener", addListener),
			new LuaMethod("Broadcast", Broadcast),
			new LuaMethod("New", _CreateJWBroadcasrManager),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "Race.JWBroadcasrManager", typeof(JWBroadcasrManager), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateJWBroadcasrManager(IntPtr L)
	{
		LuaDLL.luaL_error(L, "Race.JWBroadcasrManager class does not have a constructor function");
		return 0;
	}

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
		JWBroadcasrManager o = JWBroadcasrManager.GetInstance();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addListener(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		JWBroadcasrManager obj = (JWBroadcasrManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Race.JWBroadcasrManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		JWBroadcasrManager.LuaTableDelegate arg1 = null;
		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

		// A Lua function is wrapped in a LuaTableDelegate that pushes its one argument and calls
		// the function in protected mode; anything else is looked up as a .NET object of that
		// delegate type.
		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (JWBroadcasrManager.LuaTableDelegate)LuaScriptMgr.GetNetObject(L, 3, typeof(JWBroadcasrManager.LuaTableDelegate));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			arg1 = (param0) =>
			{
				int top = func.BeginPCall();
				IntPtr l = func.GetLuaState();
				LuaScriptMgr.Push(l, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		obj.addListener(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Broadcast(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		JWBroadcasrManager obj = (JWBroadcasrManager)LuaScriptMgr.GetNetObjectSelf(L, 1, "Race.JWBroadcasrManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Slot 3 is read as a LuaTable and handed on together with the string from slot 2.
		LuaTable arg1 = LuaScriptMgr.GetLuaTable(L, 3);
		obj.Broadcast(arg0, arg1);
		return 0;
	}
}
