/*
 * Each callback reads its arguments from the Lua stack, checks how many there are, calls into
 * TeamFightReport and returns the count of values it pushed back. Register hands the callbacks to
 * LuaScriptMgr.RegisterLib under the Lua name TeamFightReport.
 */
using System;
using LuaInterface;

public class TeamFightReportWrap
{
	private static Type classType = typeof(TeamFightReport);

	public TeamFightReportWrap()
	{
	}

	/// <summary>
	/// Registers the methods Lua needs to build a report for TeamPvp.loadReport: create it, fill
	/// its writer, parse it.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("create", create),
			new LuaMethod("getWriter", getWriter),
			new LuaMethod("parseData", parseData),
			new LuaMethod("New", _CreateTeamFightReport),
			new LuaMethod("GetClassType", GetClassType),
		};

		// No fields, so Lua reads no property of a report directly.
		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "TeamFightReport", typeof(TeamFightReport), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateTeamFightReport(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// New accepts only a call with no arguments; any other count ends in luaL_error.
		if (count == 0)
		{
			TeamFightReport obj = new TeamFightReport();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			return LuaDLL.luaL_error(L, "invalid arguments to method: TeamFightReport.New");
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
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Unlike New, which runs the constructor, this goes through the static factory
		// TeamFightReport.create.
		TeamFightReport o = TeamFightReport.create();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getWriter(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Argument 1 is the report itself, as in report:getWriter(); anything that is not a pushed
		// object ends in a type error.
		TeamFightReport obj = (TeamFightReport)LuaScriptMgr.GetNetObjectSelf(L, 1, "TeamFightReport");
		Renvonor.SWriter o = obj.getWriter();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int parseData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		TeamFightReport obj = (TeamFightReport)LuaScriptMgr.GetNetObjectSelf(L, 1, "TeamFightReport");
		obj.parseData();
		// Nothing is pushed, so Lua gets no results.
		return 0;
	}
}
