/*
 * Exposes JWTimeCall, a MonoBehaviour, to Lua with one working method, addTimeCall. New raises an
 * error, so scripts work with an existing component. addTimeCall accepts either a Lua function or
 * an already wrapped delegate as its callback. A Lua function is adapted into a
 * JWBroadcasrManager.LuaTableDelegate before the callback is passed on together with a float and a
 * Lua table.
 */
using System;
using UnityEngine;
using Race;
using LuaInterface;

public class JWTimeCallWrap
{
	static Type classType = typeof(JWTimeCall);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("addTimeCall", addTimeCall),
			new LuaMethod("New", _CreateJWTimeCall),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "JWTimeCall", typeof(JWTimeCall), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateJWTimeCall(IntPtr L)
	{
		LuaDLL.luaL_error(L, "JWTimeCall class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addTimeCall(IntPtr L)
	{
		// Four slots: the component, the callback, a number and a table.
		LuaScriptMgr.CheckArgsCount(L, 4);
		JWTimeCall obj = (JWTimeCall)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JWTimeCall");
		JWBroadcasrManager.LuaTableDelegate arg0 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		// A value in slot 2 that is not a Lua function is treated as an existing delegate object
		// and cast to the delegate type.
		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			 arg0 = (JWBroadcasrManager.LuaTableDelegate)LuaScriptMgr.GetNetObject(L, 2, typeof(JWBroadcasrManager.LuaTableDelegate));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// The closure captures func and L, so when JWTimeCall invokes it later the Lua
			// function runs on the same state with param0 as its one argument; EndPCall is given
			// the top saved by BeginPCall.
			arg0 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		// Slot 3 is read as a number and narrowed to float before the call.
		System.Single arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		LuaTable arg2 = LuaScriptMgr.GetLuaTable(L, 4);
		obj.addTimeCall(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
