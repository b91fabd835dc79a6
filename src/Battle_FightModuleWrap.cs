/*
 * Binds the Battle.FightModule singleton to Lua. Register lists the callbacks Lua may call and two
 * field accessors, then registers them under the dotted name Battle.FightModule. Lua first obtains
 * the instance through GetInstance. It then calls members with that object as the first argument,
 * which each instance wrapper reads from slot 1 before converting the remaining slots to C# types
 * in order. Each callback forwards straight to the FightModule member of the same name. It returns
 * how many values it pushed back: 1 where there is a result, such as GetInstance, storyRefresh and
 * storyNext, and 0 otherwise.
 */
using System;
using LuaInterface;

public class Battle_FightModuleWrap
{
	public static void Register(IntPtr L)
	{
		// Most Lua names map one-to-one onto FightModule methods of the same name; New,
		// GetClassType and __eq are handled inside this wrapper instead.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetInstance", GetInstance),
			new LuaMethod("onBattleBegin", onBattleBegin),
			new LuaMethod("onBattleEnd", onBattleEnd),
			new LuaMethod("onBattleReview", onBattleReview),
			new LuaMethod("loadUnit", loadUnit),
			new LuaMethod("reviveUnit", reviveUnit),
			new LuaMethod("onUnitsLoadFinish", onUnitsLoadFinish),
			new LuaMethod("onPrepareFirstFight", onPrepareFirstFight),
			new LuaMethod("onPrepareNextFight", onPrepareNextFight),
			new LuaMethod("onRoundFightingEnd", onRoundFightingEnd),
			new LuaMethod("onFightJump", onFightJump),
			new LuaMethod("fire", fire),
			new LuaMethod("switchCamera", switchCamera),
			new LuaMethod("switchPlaySpeed", switchPlaySpeed),
			new LuaMethod("setStoryControlFighting", setStoryControlFighting),
			new LuaMethod("playNextStoryStep", playNextStoryStep),
			new LuaMethod("doFighterEnter", doFighterEnter),
			new LuaMethod("doAlliesFighterEnter", doAlliesFighterEnter),
			new LuaMethod("play3DAnim", play3DAnim),
			new LuaMethod("playCG", playCG),
			new LuaMethod("playDialogSound", playDialogSound),
			new LuaMethod("beginFight", beginFight),
			new LuaMethod("nextRound", nextRound),
			new LuaMethod("nextOnce", nextOnce),
			new LuaMethod("storyRefresh", storyRefresh),
			new LuaMethod("storyNext", storyNext),
			new LuaMethod("onTankEnter", onTankEnter),
			new LuaMethod("doTimerEnd", doTimerEnd),
			new LuaMethod("New", _CreateBattle_FightModule),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};
		
		// Only these two fields get Lua accessors here, each with a getter and a setter.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("sw", get_sw, set_sw),
			new LuaField("beginFightIndex", get_beginFightIndex, set_beginFightIndex),
		};

		// The Lua name contains a dot, matching the C# namespace, and
		// Race.Singleton<Battle.FightModule> is passed as the base type.
		LuaScriptMgr.RegisterLib(L, "Battle.FightModule", typeof(Battle.FightModule), regs, fields, typeof(Race.Singleton<Battle.FightModule>));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBattle_FightModule(IntPtr L)
	{
		// New raises a Lua error, so scripts have to reach the module through GetInstance.
		LuaDLL.luaL_error(L, "Battle.FightModule class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// One value, the cached Type, is left on the stack.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sw(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.FightModule obj = (Battle.FightModule)o;

		// The null handling is the same in each field accessor: a table in slot 1 gives an
		// unknown-member error, and any other non-instance gives a nil-index error.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name sw");
			else
				LuaDLL.luaL_error(L, "attempt to index sw on a nil value");
		}

		// The StreamWriter is pushed with PushObject as a general .NET object, not through a typed
		// Push overload.
		LuaScriptMgr.PushObject(L, obj.sw);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_beginFightIndex(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.FightModule obj = (Battle.FightModule)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name beginFightIndex");
			else
				LuaDLL.luaL_error(L, "attempt to index beginFightIndex on a nil value");
		}

		LuaScriptMgr.Push(L, obj.beginFightIndex);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sw(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.FightModule obj = (Battle.FightModule)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name sw");
			else
				LuaDLL.luaL_error(L, "attempt to index sw on a nil value");
		}

		// The new writer is read from slot 3 as a .NET object and cast to StreamWriter.
		obj.sw = (System.IO.StreamWriter)LuaScriptMgr.GetNetObject(L, 3, typeof(System.IO.StreamWriter));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_beginFightIndex(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.FightModule obj = (Battle.FightModule)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name beginFightIndex");
			else
				LuaDLL.luaL_error(L, "attempt to index beginFightIndex on a nil value");
		}

		// Fractional Lua numbers are cut toward zero by the int cast, so 3.7 stores 3.
		obj.beginFightIndex = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInstance(IntPtr L)
	{
		// The expected count is 0, so GetInstance is called with dot syntax,
		// Battle.FightModule.GetInstance(); a colon call would pass the class table as an extra
		// argument.
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Whatever the static GetInstance yields is pushed as the single result.
		Battle.FightModule o = Battle.FightModule.GetInstance();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onBattleBegin(IntPtr L)
	{
		// The count of 3 includes the instance itself: fm:onBattleBegin(a, b) puts fm in slot 1
		// and a and b in slots 2 and 3.
		LuaScriptMgr.CheckArgsCount(L, 3);
		// Each instance wrapper resolves self from slot 1 by the registered Lua class name before
		// reading any argument.
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		// Both numbers are cut to int before they are passed on.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.onBattleBegin(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onBattleEnd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		// A count of 1 means the call carries only the instance, as in fm:onBattleEnd().
		obj.onBattleEnd();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onBattleReview(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		obj.onBattleReview();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int loadUnit(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		// UnitData is read from slot 2 as a plain .NET object, not through the Unity-object lookup
		// used for self.
		Battle.UnitData arg0 = (Battle.UnitData)LuaScriptMgr.GetNetObject(L, 2, typeof(Battle.UnitData));
		obj.loadUnit(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int reviveUnit(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		Battle.UnitData arg0 = (Battle.UnitData)LuaScriptMgr.GetNetObject(L, 2, typeof(Battle.UnitData));
		obj.reviveUnit(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onUnitsLoadFinish(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.onUnitsLoadFinish(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onPrepareFirstFight(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.onPrepareFirstFight(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onPrepareNextFight(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.onPrepareNextFight(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onRoundFightingEnd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		obj.onRoundFightingEnd();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onFightJump(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		// The table reaches onFightJump as a LuaTable reference rather than being converted to a
		// C# collection.
		LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 2);
		obj.onFightJump(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int fire(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		// OnceData goes through the same .NET-object lookup as UnitData in loadUnit.
		Battle.OnceData arg0 = (Battle.OnceData)LuaScriptMgr.GetNetObject(L, 2, typeof(Battle.OnceData));
		obj.fire(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int switchCamera(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		obj.switchCamera();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int switchPlaySpeed(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.switchPlaySpeed(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setStoryControlFighting(IntPtr L)
	{
		// Two slots: the instance and a Lua boolean read with GetBoolean.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.setStoryControlFighting(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playNextStoryStep(IntPtr L)
	{
		// The instance plus two numbers, each cut to int, in slots 2 and 3.
		LuaScriptMgr.CheckArgsCount(L, 3);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.playNextStoryStep(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int doFighterEnter(IntPtr L)
	{
		// Four slots: self, then a bool, a string and an int in slots 2 to 4; a Lua caller has to
		// keep that order for the conversions to match.
		LuaScriptMgr.CheckArgsCount(L, 4);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		obj.doFighterEnter(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int doAlliesFighterEnter(IntPtr L)
	{
		// The layout matches doFighterEnter, except that the last argument is a second string.
		LuaScriptMgr.CheckArgsCount(L, 4);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		obj.doAlliesFighterEnter(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int play3DAnim(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		// A string from GetLuaString and a number cut to int; playCG and playDialogSound read the
		// same pair of types.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.play3DAnim(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playCG(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.playCG(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playDialogSound(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.playDialogSound(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int beginFight(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		obj.beginFight();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int nextRound(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		obj.nextRound();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int nextOnce(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		obj.nextOnce();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int storyRefresh(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// storyRefresh returns a bool, which is pushed back, so Lua receives true or false and the
		// callback returns 1.
		bool o = obj.storyRefresh(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int storyNext(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// As with storyRefresh, the bool result is the single Lua return value.
		bool o = obj.storyNext(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onTankEnter(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		// No arguments beyond the instance are read.
		obj.onTankEnter();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int doTimerEnd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Battle.FightModule obj = (Battle.FightModule)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.FightModule");
		// Like beginFight and nextRound, this forwards a call that takes only the instance.
		obj.doTimerEnd();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)  
	{ 
		LuaScriptMgr.CheckArgsCount(L, 2); 
		// The as-cast turns any argument that is not a UnityEngine.Object into null, so two such
		// arguments are reported equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Unity's overloaded == applies, so a destroyed object also compares equal to null.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	} 

	/// <summary>
	/// This cached Type is the value GetClassType pushes.
	/// </summary>
	static Type classType = typeof(Battle.FightModule);
}
