/*
 * Exposes a Unity battle UI pool component to Lua scripts under the name Battle.UIPool. Register
 * gives the Lua runtime two tables: one of callable functions and one of getter/setter pairs for
 * ten public fields. Each callback receives the Lua state pointer and reads its arguments from the
 * Lua stack by position. It then calls into the component and returns how many results it pushed
 * back. Instance members expect the component in slot 1, while getInstance and destory are static
 * and take no arguments. New only raises an error, so scripts need an existing instance, for
 * example one returned by getInstance.
 */
using System;
using LuaInterface;

public class Battle_UIPoolWrap
{
	/// <summary>
	/// Must run against a Lua state before any script touches Battle.UIPool, and it names
	/// MonoBehaviour as the parent type.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// The quoted strings are the names scripts call, so changing one breaks every script that
		// uses it; "__eq" is the Lua metamethod consulted by the == operator.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("loadPrefab", loadPrefab),
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("destory", destory),
			new LuaMethod("getLod", getLod),
			new LuaMethod("getBattleNumber", getBattleNumber),
			new LuaMethod("destoryBattleNumber", destoryBattleNumber),
			new LuaMethod("New", _CreateBattle_UIPool),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};
		
		// Every entry supplies both a getter and a setter, so all ten fields are readable and
		// writable from Lua.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("poolName", get_poolName, set_poolName),
			new LuaField("prefabDamage", get_prefabDamage, set_prefabDamage),
			new LuaField("prefabCrit", get_prefabCrit, set_prefabCrit),
			new LuaField("prefabHealth", get_prefabHealth, set_prefabHealth),
			new LuaField("prefabBuff", get_prefabBuff, set_prefabBuff),
			new LuaField("prefabMulDmg", get_prefabMulDmg, set_prefabMulDmg),
			new LuaField("prefabAnger", get_prefabAnger, set_prefabAnger),
			new LuaField("prefabTotal", get_prefabTotal, set_prefabTotal),
			new LuaField("prefabCutinSkill", get_prefabCutinSkill, set_prefabCutinSkill),
			new LuaField("prefabFireRedTip", get_prefabFireRedTip, set_prefabFireRedTip),
		};

		LuaScriptMgr.RegisterLib(L, "Battle.UIPool", typeof(Battle.UIPool), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	/// <summary>
	/// The attribute lets a static method be handed to native Lua as a callback under ahead-of-time
	/// compilation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBattle_UIPool(IntPtr L)
	{
		// Raises a Lua error for any call to Battle.UIPool.New; the return below only satisfies
		// the C# signature.
		LuaDLL.luaL_error(L, "Battle.UIPool class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the cached Type as the single result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Cached once and shared by every GetClassType call.
	/// </summary>
	static Type classType = typeof(Battle.UIPool);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_poolName(IntPtr L)
	{
		// Slot 1 holds the receiver of the field access, resolved back to its C# object.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		// A missing receiver produces one of two messages depending on the raw Lua type of slot 1.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A plain Lua table in slot 1 means the member name was looked up on something that is
			// not a pool, so the message reports an unknown member rather than a nil index.
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name poolName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index poolName on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.poolName);
		// One value (the field) was pushed, so one result is reported.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabDamage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabDamage");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabDamage on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabDamage);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabCrit(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabCrit");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabCrit on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabCrit);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabHealth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabHealth");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabHealth on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabHealth);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabBuff(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabBuff");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabBuff on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabBuff);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabMulDmg(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabMulDmg");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabMulDmg on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabMulDmg);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabAnger(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabAnger");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabAnger on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabAnger);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabTotal(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabTotal");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabTotal on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabTotal);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabCutinSkill(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabCutinSkill");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabCutinSkill on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabCutinSkill);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabFireRedTip(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabFireRedTip");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabFireRedTip on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabFireRedTip);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_poolName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name poolName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index poolName on a nil value");
			}
		}

		// The new name is read as a string and stored directly; nothing is pushed, hence zero
		// results.
		obj.poolName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabDamage(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabDamage");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabDamage on a nil value");
			}
		}

		// GetUnityObject is given the Transform type so the stack value is fetched as that Unity
		// type.
		obj.prefabDamage = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabCrit(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabCrit");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabCrit on a nil value");
			}
		}

		obj.prefabCrit = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabHealth(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabHealth");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabHealth on a nil value");
			}
		}

		obj.prefabHealth = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabBuff(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabBuff");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabBuff on a nil value");
			}
		}

		obj.prefabBuff = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabMulDmg(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabMulDmg");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabMulDmg on a nil value");
			}
		}

		obj.prefabMulDmg = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabAnger(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabAnger");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabAnger on a nil value");
			}
		}

		obj.prefabAnger = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabTotal(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabTotal");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabTotal on a nil value");
			}
		}

		obj.prefabTotal = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabCutinSkill(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabCutinSkill");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabCutinSkill on a nil value");
			}
		}

		obj.prefabCutinSkill = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabFireRedTip(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UIPool obj = (Battle.UIPool)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name prefabFireRedTip");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index prefabFireRedTip on a nil value");
			}
		}

		obj.prefabFireRedTip = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int loadPrefab(IntPtr L)
	{
		// The count includes the receiver, so a colon call pool:loadPrefab(name, n) supplies
		// exactly the three values required.
		LuaScriptMgr.CheckArgsCount(L, 3);
		// The type name is passed so a wrong or missing receiver can be reported by name.
		Battle.UIPool obj = (Battle.UIPool)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.UIPool");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The cast drops any fraction toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.loadPrefab(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		// Static, so it must be called with dot syntax; a colon call would put the table in slot 1
		// and make the count 1.
		LuaScriptMgr.CheckArgsCount(L, 0);
		Battle.UIPool o = Battle.UIPool.getInstance();
		// Pushes whatever the component returns, as the single result.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int destory(IntPtr L)
	{
		// Also static with no arguments; nothing is pushed, so zero results.
		LuaScriptMgr.CheckArgsCount(L, 0);
		Battle.UIPool.destory();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getLod(IntPtr L)
	{
		// Two values: the pool receiver and the numeric argument.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Battle.UIPool obj = (Battle.UIPool)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.UIPool");
		// Truncated to int like the number in loadPrefab, so 1.7 passes 1.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		UnityEngine.Transform o = obj.getLod(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getBattleNumber(IntPtr L)
	{
		// Two values: the pool receiver and the kind of number to fetch.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Battle.UIPool obj = (Battle.UIPool)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.UIPool");
		// The kind is a Battle.UIPool.Type value pushed from C#, or a Lua number taken as its value.
		Battle.UIPool.Type arg0 = (Battle.UIPool.Type)LuaScriptMgr.GetNetObject(L, 2, typeof(Battle.UIPool.Type));
		// The returned Transform is pushed back as the one result.
		UnityEngine.Transform o = obj.getBattleNumber(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int destoryBattleNumber(IntPtr L)
	{
		// Two values: the pool receiver and the Transform being handed back.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Battle.UIPool obj = (Battle.UIPool)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Battle.UIPool");
		// Slot 2 is fetched as a Transform before being passed to the component.
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
		obj.destoryBattleNumber(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as cast turns any value that is not a Unity object into null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Uses the UnityEngine.Object equality operator, under which a destroyed object equals
		// null, so a destroyed pool compared with any non-Unity value yields true, as do two
		// non-Unity values.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		// The comparison result is the single value returned to Lua.
		return 1;
	}
}
