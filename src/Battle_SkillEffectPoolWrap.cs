/*
 * Exposes the Battle.SkillEffectPool component to Lua. Register builds a table of nine method
 * bindings and twenty-one field accessors, then hands both to LuaScriptMgr.RegisterLib under the
 * name "Battle.SkillEffectPool", with MonoBehaviour as the base type. Each binding is a static
 * callback that takes its arguments from the Lua stack, converts them to C# types, calls the
 * matching pool member, and pushes any result back, returning the count of values pushed. Every
 * field getter and setter uses the same guard: the value in stack slot 1 must resolve to a pool
 * instance, or a Lua error is raised. Lua cannot construct the pool, so scripts get an instance
 * from the static getInstance.
 */
using System;
using LuaInterface;

public class Battle_SkillEffectPoolWrap
{
	/// <summary>
	/// Cached Type object that GetClassType pushes, so each call hands Lua the same Type instance.
	/// </summary>
	private static Type classType = typeof(global::Battle.SkillEffectPool);

	public static void Register(IntPtr L)
	{
		// Each string is the key a Lua script indexes, and names such as destory are used exactly
		// as they stand. Renaming a string breaks scripts that use it, even if the C# member keeps
		// its name. "__eq" is the Lua metamethod for ==, and it is routed to Lua_Eq.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("loadPrefab", new LuaCSFunction(loadPrefab)),
			new LuaMethod("getInstance", new LuaCSFunction(getInstance)),
			new LuaMethod("destory", new LuaCSFunction(destory)),
			new LuaMethod("getFitSkill", new LuaCSFunction(getFitSkill)),
			new LuaMethod("getBattleEffect", new LuaCSFunction(getBattleEffect)),
			new LuaMethod("destoryBattleEffect", new LuaCSFunction(destoryBattleEffect)),
			new LuaMethod("New", new LuaCSFunction(_CreateBattle_SkillEffectPool)),
			new LuaMethod("GetClassType", new LuaCSFunction(GetClassType)),
			new LuaMethod("__eq", new LuaCSFunction(Lua_Eq)),
		};

		// Each entry pairs a getter and a setter for one public member of the pool: poolName,
		// which the setter reads as a string, and twenty slots the setters fill with Transforms. A
		// member left out of this table cannot be reached from Lua, even if the C# class exposes
		// it.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("poolName", new LuaCSFunction(get_poolName), new LuaCSFunction(set_poolName)),
			new LuaField("prefabFireArtillery", new LuaCSFunction(get_prefabFireArtillery), new LuaCSFunction(set_prefabFireArtillery)),
			new LuaField("prefabFireTank", new LuaCSFunction(get_prefabFireTank), new LuaCSFunction(set_prefabFireTank)),
			new LuaField("prefabFireRockCar", new LuaCSFunction(get_prefabFireRockCar), new LuaCSFunction(set_prefabFireRockCar)),
			new LuaField("prefabFireArmoredCar", new LuaCSFunction(get_prefabFireArmoredCar), new LuaCSFunction(set_prefabFireArmoredCar)),
			new LuaField("prefabHitRockCar", new LuaCSFunction(get_prefabHitRockCar), new LuaCSFunction(set_prefabHitRockCar)),
			new LuaField("prefabHitArtillery", new LuaCSFunction(get_prefabHitArtillery), new LuaCSFunction(set_prefabHitArtillery)),
			new LuaField("prefabHitTank", new LuaCSFunction(get_prefabHitTank), new LuaCSFunction(set_prefabHitTank)),
			new LuaField("prefabHitCure", new LuaCSFunction(get_prefabHitCure), new LuaCSFunction(set_prefabHitCure)),
			new LuaField("prefabHitMiss", new LuaCSFunction(get_prefabHitMiss), new LuaCSFunction(set_prefabHitMiss)),
			new LuaField("prefabHitGround", new LuaCSFunction(get_prefabHitGround), new LuaCSFunction(set_prefabHitGround)),
			new LuaField("prefabCommonRedTip", new LuaCSFunction(get_prefabCommonRedTip), new LuaCSFunction(set_prefabCommonRedTip)),
			new LuaField("prefabCommonYanWu", new LuaCSFunction(get_prefabCommonYanWu), new LuaCSFunction(set_prefabCommonYanWu)),
			new LuaField("prefabCommonEnemyTip", new LuaCSFunction(get_prefabCommonEnemyTip), new LuaCSFunction(set_prefabCommonEnemyTip)),
			new LuaField("prefabCommonSelfTip", new LuaCSFunction(get_prefabCommonSelfTip), new LuaCSFunction(set_prefabCommonSelfTip)),
			new LuaField("prefabHongZhaSelect", new LuaCSFunction(get_prefabHongZhaSelect), new LuaCSFunction(set_prefabHongZhaSelect)),
			new LuaField("prefabUnitSelect1", new LuaCSFunction(get_prefabUnitSelect1), new LuaCSFunction(set_prefabUnitSelect1)),
			new LuaField("prefabUnitSelect2", new LuaCSFunction(get_prefabUnitSelect2), new LuaCSFunction(set_prefabUnitSelect2)),
			new LuaField("prefabAssistLine", new LuaCSFunction(get_prefabAssistLine), new LuaCSFunction(set_prefabAssistLine)),
			new LuaField("prefabTrackTank", new LuaCSFunction(get_prefabTrackTank), new LuaCSFunction(set_prefabTrackTank)),
			new LuaField("prefabTrackCar", new LuaCSFunction(get_prefabTrackCar), new LuaCSFunction(set_prefabTrackCar)),
		};

		// Registers both tables under the dotted name scripts use, with MonoBehaviour passed as
		// the parent type. The name string and the typeof argument must refer to the same class.
		LuaScriptMgr.RegisterLib(L, "Battle.SkillEffectPool", typeof(global::Battle.SkillEffectPool), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	/// <summary>
	/// MonoPInvokeCallback marks each static method as callable from native code, which
	/// ahead-of-time compiled platforms need for delegates handed to the Lua runtime. The "New"
	/// entry always raises a Lua error, so a script has no way to build a pool and must use
	/// getInstance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBattle_SkillEffectPool(IntPtr L)
	{
		LuaDLL.luaL_error(L, "Battle.SkillEffectPool class does not have a constructor function");
		// luaL_error raises the error instead of returning a usable value, so this line only
		// satisfies the C# signature.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes one value, the cached SkillEffectPool Type, and reports 1 result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Getter for poolName. GetLuaObject maps slot 1 back to its C# object, and the explicit cast
	/// throws if that object is of some other type. A null result is split two ways: a Lua table in
	/// slot 1 gets an unknown-member error, and any other value is reported as indexing nil. On
	/// success, one value is pushed and 1 is returned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_poolName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name poolName");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index poolName on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.poolName);
		return 1;
	}

	/// <summary>
	/// Same receiver guard as get_poolName, then pushes the prefabFireArtillery Transform that
	/// set_prefabFireArtillery stores.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabFireArtillery(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		// Reached when slot 1 is nil, a table, or userdata whose object is null; none of these has
		// a pool to read from.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabFireArtillery");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabFireArtillery on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabFireArtillery);
		return 1;
	}

	/// <summary>
	/// Reads prefabFireTank after the shared check. The error text names the field, so a failing
	/// script shows which access went wrong.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabFireTank(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabFireTank");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabFireTank on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabFireTank);
		return 1;
	}

	/// <summary>
	/// Returns prefabFireRockCar as the single result. The value is pushed as it is, with no null
	/// check on the Transform itself.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabFireRockCar(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabFireRockCar");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabFireRockCar on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabFireRockCar);
		return 1;
	}

	/// <summary>
	/// Getter for prefabFireArmoredCar. Only the receiver is validated; slot 2 is never read.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabFireArmoredCar(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabFireArmoredCar");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabFireArmoredCar on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabFireArmoredCar);
		return 1;
	}

	/// <summary>
	/// Pushes prefabHitRockCar. The lua_type check only picks the error wording and does not change
	/// the outcome.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabHitRockCar(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabHitRockCar");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabHitRockCar on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabHitRockCar);
		return 1;
	}

	/// <summary>
	/// Getter for prefabHitArtillery, following the same guard-then-push steps as get_poolName.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabHitArtillery(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabHitArtillery");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabHitArtillery on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabHitArtillery);
		return 1;
	}

	/// <summary>
	/// Reads prefabHitTank from the pool resolved out of slot 1 and returns one value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabHitTank(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabHitTank");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabHitTank on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabHitTank);
		return 1;
	}

	/// <summary>
	/// Getter for prefabHitCure. A Lua table in slot 1 is reported as an unknown member, not as a
	/// nil index.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabHitCure(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabHitCure");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabHitCure on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabHitCure);
		return 1;
	}

	/// <summary>
	/// Pushes prefabHitMiss. A non-pool object in slot 1 fails at the cast before the null test is
	/// reached.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabHitMiss(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabHitMiss");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabHitMiss on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabHitMiss);
		return 1;
	}

	/// <summary>
	/// Getter for prefabHitGround. Its return count of 1 tells the Lua side one value was pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabHitGround(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabHitGround");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabHitGround on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabHitGround);
		return 1;
	}

	/// <summary>
	/// Reads prefabCommonRedTip after confirming slot 1 resolves to a pool.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabCommonRedTip(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabCommonRedTip");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabCommonRedTip on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabCommonRedTip);
		return 1;
	}

	/// <summary>
	/// Getter for prefabCommonYanWu. The field name is used as it stands, in both error strings and
	/// in the field table.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabCommonYanWu(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabCommonYanWu");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabCommonYanWu on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabCommonYanWu);
		return 1;
	}

	/// <summary>
	/// Pushes prefabCommonEnemyTip. Its setter, set_prefabCommonEnemyTip, fills it from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabCommonEnemyTip(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabCommonEnemyTip");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabCommonEnemyTip on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabCommonEnemyTip);
		return 1;
	}

	/// <summary>
	/// Getter for prefabCommonSelfTip, guarded the same way as every other field accessor in this
	/// class.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabCommonSelfTip(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabCommonSelfTip");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabCommonSelfTip on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabCommonSelfTip);
		return 1;
	}

	/// <summary>
	/// Reads prefabHongZhaSelect. The name must match the LuaField key registered in Register.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabHongZhaSelect(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabHongZhaSelect");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabHongZhaSelect on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabHongZhaSelect);
		return 1;
	}

	/// <summary>
	/// Getter for prefabUnitSelect1. prefabUnitSelect2 has a separate getter and setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabUnitSelect1(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabUnitSelect1");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabUnitSelect1 on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabUnitSelect1);
		return 1;
	}

	/// <summary>
	/// Pushes prefabUnitSelect2 as one result once the receiver check passes.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabUnitSelect2(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabUnitSelect2");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabUnitSelect2 on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabUnitSelect2);
		return 1;
	}

	/// <summary>
	/// Getter for prefabAssistLine, with the same nil-versus-table error split.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabAssistLine(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabAssistLine");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabAssistLine on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabAssistLine);
		return 1;
	}

	/// <summary>
	/// Reads prefabTrackTank from the resolved pool instance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabTrackTank(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabTrackTank");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabTrackTank on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabTrackTank);
		return 1;
	}

	/// <summary>
	/// Getter for prefabTrackCar, the last of the twenty Transform getters.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabTrackCar(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabTrackCar");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabTrackCar on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabTrackCar);
		return 1;
	}

	/// <summary>
	/// Setter for poolName. The receiver guard matches the getters. The new value is read from slot
	/// 3 with GetString, slot 2 is left unread, and 0 is returned because nothing is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_poolName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name poolName");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index poolName on a nil value");
			}
		}

		// Unlike the Transform setters, this one stores a string taken straight from the stack.
		obj.poolName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	/// <summary>
	/// Setter for prefabFireArtillery. After the receiver check, slot 3 is fetched as a Transform
	/// and stored on the pool.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabFireArtillery(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabFireArtillery");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabFireArtillery on a nil value");
			}
		}

		// GetUnityObject is asked for a Transform, and the explicit cast turns its result into the
		// field's type.
		obj.prefabFireArtillery = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Stores a Transform from slot 3 into prefabFireTank. The same error split applies when slot 1
	/// is not a pool.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabFireTank(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabFireTank");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabFireTank on a nil value");
			}
		}

		obj.prefabFireTank = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Setter for prefabFireRockCar. Assigning from Lua replaces the stored reference on this pool
	/// instance only.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabFireRockCar(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabFireRockCar");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabFireRockCar on a nil value");
			}
		}

		obj.prefabFireRockCar = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Writes prefabFireArmoredCar from slot 3 and returns 0 results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabFireArmoredCar(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabFireArmoredCar");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabFireArmoredCar on a nil value");
			}
		}

		obj.prefabFireArmoredCar = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Setter for prefabHitRockCar, paired with get_prefabHitRockCar in the field table.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabHitRockCar(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabHitRockCar");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabHitRockCar on a nil value");
			}
		}

		obj.prefabHitRockCar = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Stores slot 3 into prefabHitArtillery after validating the receiver.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabHitArtillery(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabHitArtillery");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabHitArtillery on a nil value");
			}
		}

		obj.prefabHitArtillery = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Setter for prefabHitTank. Only slots 1 and 3 are read.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabHitTank(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabHitTank");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabHitTank on a nil value");
			}
		}

		obj.prefabHitTank = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Writes prefabHitCure. The error messages repeat the getter's wording, so a failing read and
	/// a failing write look the same.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabHitCure(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabHitCure");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabHitCure on a nil value");
			}
		}

		obj.prefabHitCure = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Setter for prefabHitMiss, converting slot 3 through GetUnityObject with Transform as the
	/// expected type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabHitMiss(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabHitMiss");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabHitMiss on a nil value");
			}
		}

		obj.prefabHitMiss = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Stores prefabHitGround from the third stack value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabHitGround(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabHitGround");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabHitGround on a nil value");
			}
		}

		obj.prefabHitGround = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Setter for prefabCommonRedTip. It pushes nothing and returns 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabCommonRedTip(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabCommonRedTip");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabCommonRedTip on a nil value");
			}
		}

		obj.prefabCommonRedTip = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Writes prefabCommonYanWu on the pool resolved from slot 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabCommonYanWu(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabCommonYanWu");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabCommonYanWu on a nil value");
			}
		}

		obj.prefabCommonYanWu = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Setter for prefabCommonEnemyTip, which get_prefabCommonEnemyTip reads back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabCommonEnemyTip(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabCommonEnemyTip");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabCommonEnemyTip on a nil value");
			}
		}

		obj.prefabCommonEnemyTip = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Stores a Transform into prefabCommonSelfTip after the usual guard.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabCommonSelfTip(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabCommonSelfTip");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabCommonSelfTip on a nil value");
			}
		}

		obj.prefabCommonSelfTip = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Setter for prefabHongZhaSelect, reading its value from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabHongZhaSelect(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabHongZhaSelect");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabHongZhaSelect on a nil value");
			}
		}

		obj.prefabHongZhaSelect = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Writes prefabUnitSelect1; it is independent of prefabUnitSelect2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabUnitSelect1(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabUnitSelect1");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabUnitSelect1 on a nil value");
			}
		}

		obj.prefabUnitSelect1 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Setter for prefabUnitSelect2, with the same guard and slot layout as the other setters.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabUnitSelect2(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabUnitSelect2");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabUnitSelect2 on a nil value");
			}
		}

		obj.prefabUnitSelect2 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Stores prefabAssistLine from the value at slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabAssistLine(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabAssistLine");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabAssistLine on a nil value");
			}
		}

		obj.prefabAssistLine = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Setter for prefabTrackTank; the error strings name the field.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabTrackTank(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabTrackTank");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabTrackTank on a nil value");
			}
		}

		obj.prefabTrackTank = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Writes prefabTrackCar, the last field accessor before the method bindings.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabTrackCar(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabTrackCar");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabTrackCar on a nil value");
			}
		}

		obj.prefabTrackCar = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	/// <summary>
	/// Requires exactly four stack values: the pool, a string, and two numbers. Lua numbers arrive
	/// as doubles, and the (int) casts truncate toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
	/// Nothing is returned to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int loadPrefab(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.SkillEffectPool");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		obj.loadPrefab(arg0, arg1, arg2);
		return 0;
	}

	/// <summary>
	/// Static binding with a zero-argument count, so scripts must call it with a dot, as
	/// Battle.SkillEffectPool.getInstance(). A colon call would pass the class table as an extra
	/// value and fail the count check. The instance the pool returns is pushed as the one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		global::Battle.SkillEffectPool o = global::Battle.SkillEffectPool.getInstance();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Static call with no receiver and no arguments. As with getInstance, a colon call adds a
	/// value and fails CheckArgsCount.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int destory(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		global::Battle.SkillEffectPool.destory();
		return 0;
	}

	/// <summary>
	/// Takes the receiver and one number, which is truncated to int the same way as in loadPrefab.
	/// The Transform the pool returns is pushed as the single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getFitSkill(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.SkillEffectPool");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UnityEngine.Transform o = obj.getFitSkill(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Takes exactly two values, the receiver and the effect type, and pushes the Transform the
	/// pool returns for that type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getBattleEffect(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.SkillEffectPool");
		// The effect type is read via GetNetObject: a boxed SkillEffectPool.Type value, or a Lua
		// number taken as its value.
		global::Battle.SkillEffectPool.Type arg0 = (global::Battle.SkillEffectPool.Type)LuaScriptMgr.GetNetObject(L, 2, typeof(global::Battle.SkillEffectPool.Type));
		UnityEngine.Transform o = obj.getBattleEffect(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Takes the receiver and a Transform at slot 2, converted like the field setters' values, and
	/// passes it to the pool. No result is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int destoryBattleEffect(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		global::Battle.SkillEffectPool obj = (global::Battle.SkillEffectPool)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.SkillEffectPool");
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
		obj.destoryBattleEffect(arg0);
		return 0;
	}

	/// <summary>
	/// Bound to __eq. Both operands are converted with "as", so any value that is not a
	/// UnityEngine.Object becomes null. The comparison uses UnityEngine.Object's overloaded ==,
	/// under which a destroyed object compares equal to null. The bool is pushed as the only
	/// result.
	/// </summary>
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
