/*
 * Exposes Battle.OnceData to Lua: Register binds five static callbacks under the name
 * Battle.OnceData, and each callback reads its arguments from the Lua stack, calls the matching C#
 * member and returns how many values it pushed.
 */
using System;
using LuaInterface;

public class Battle_OnceDataWrap
{
	private static Type classType = typeof(Battle.OnceData);

	public Battle_OnceDataWrap()
	{
	}

	/// <summary>
	/// Registers the methods Lua needs to build one attack step for FightModule.fire: create it,
	/// fill its writer, parse it.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("create", create),
			new LuaMethod("getWriter", getWriter),
			new LuaMethod("parseData", parseData),
			new LuaMethod("New", _CreateBattle_OnceData),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "Battle.OnceData", typeof(Battle.OnceData), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBattle_OnceData(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// New accepts only a call with no arguments; any argument count raises a Lua error through
		// luaL_error.
		if (count == 0)
		{
			Battle.OnceData obj = new Battle.OnceData();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			return LuaDLL.luaL_error(L, "invalid arguments to method: Battle.OnceData.New");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int create(IntPtr L)
	{
		// create takes no arguments, while getWriter and parseData take the object itself as their
		// one argument.
		LuaScriptMgr.CheckArgsCount(L, 0);
		Battle.OnceData o = Battle.OnceData.create();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getWriter(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Stack slot 1 holds the object the Lua call was made on, as in data:getWriter().
		Battle.OnceData obj = (Battle.OnceData)LuaScriptMgr.GetNetObjectSelf(L, 1, "Battle.OnceData");
		Renvonor.SWriter o = obj.getWriter();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int parseData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Battle.OnceData obj = (Battle.OnceData)LuaScriptMgr.GetNetObjectSelf(L, 1, "Battle.OnceData");
		obj.parseData();
		// Zero results: Lua gets nothing back from parseData.
		return 0;
	}
}
