/*
 * Exposes Battle.UnitData to Lua scripts through the LuaInterface binding layer. Register must run
 * on a Lua state first. It hands LuaScriptMgr a table of callable names and a table of getter and
 * setter pairs under the library name "Battle.UnitData". After that, a field read in Lua lands in
 * a get_ callback and a field write lands in a set_ callback, and each callback works only through
 * the Lua stack. Every field callback takes its object from slot 1 and raises a Lua error when
 * that object is null; getters push one value and return 1, setters store slot 3 and return 0.
 */
using System;
using LuaInterface;

public class Battle_UnitDataWrap
{
	/// <summary>
	/// The Type is computed once and kept for the life of the process; GetClassType is the only
	/// reader, and it pushes this same instance on every call.
	/// </summary>
	private static Type classType = typeof(Battle.UnitData);

	/// <summary>
	/// The constructor is empty and every other member is static, so nothing here needs an
	/// instance; Register is the entry point.
	/// </summary>
	public Battle_UnitDataWrap()
	{
	}

	/// <summary>
	/// The name, method and field tables are built fresh on each call from static callbacks.
	/// Calling this on a second Lua state gives that state its own library with the same callbacks.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Each entry maps the name a script uses to a static callback. "New" runs the plain
		// constructor through _CreateBattle_UnitData, while "create" goes through
		// Battle.UnitData.create, so the two names can give differently prepared objects.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("create", create),
			new LuaMethod("getWriter", getWriter),
			new LuaMethod("parseData", parseData),
			new LuaMethod("New", _CreateBattle_UnitData),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each LuaField pairs a script-visible key with its getter and setter. The key is the
		// public Lua name, so renaming a string here breaks scripts even if the C# field keeps its
		// name. The same string also appears in that pair's error messages, and those should be
		// kept in step.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("id", get_id, set_id),
			new LuaField("type", get_type, set_type),
			new LuaField("isPet", get_isPet, set_isPet),
			new LuaField("isPlayerRole", get_isPlayerRole, set_isPlayerRole),
			new LuaField("maxHp", get_maxHp, set_maxHp),
			new LuaField("hp", get_hp, set_hp),
			new LuaField("initenergy", get_initenergy, set_initenergy),
			new LuaField("energy", get_energy, set_energy),
			new LuaField("prefabModel", get_prefabModel, set_prefabModel),
			new LuaField("prefabFire1", get_prefabFire1, set_prefabFire1),
			new LuaField("prefabFire2", get_prefabFire2, set_prefabFire2),
			new LuaField("prefabBomb1", get_prefabBomb1, set_prefabBomb1),
			new LuaField("prefabHit1", get_prefabHit1, set_prefabHit1),
			new LuaField("name", get_name, set_name),
			new LuaField("flag", get_flag, set_flag),
			new LuaField("color", get_color, set_color),
			new LuaField("enterTime", get_enterTime, set_enterTime),
			new LuaField("breakLevel", get_breakLevel, set_breakLevel),
			new LuaField("petAttrType", get_petAttrType, set_petAttrType),
			new LuaField("petAttrValue", get_petAttrValue, set_petAttrValue),
			new LuaField("dmg_factor", get_dmg_factor, set_dmg_factor),
			new LuaField("HorRotate", get_HorRotate, set_HorRotate),
			new LuaField("VerRotate", get_VerRotate, set_VerRotate),
			new LuaField("VerDegree", get_VerDegree, set_VerDegree),
			new LuaField("techColor", get_techColor, set_techColor),
			new LuaField("techFloor", get_techFloor, set_techFloor),
			new LuaField("starLevel", get_starLevel, set_starLevel),
		};

		// "Battle.UnitData" is the dotted name Lua code indexes to reach New, create and the other
		// entries. The regs and fields arrays built above are what the library exposes.
		LuaScriptMgr.RegisterLib(L, "Battle.UnitData", typeof(Battle.UnitData), regs, fields, typeof(object));
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method as one native Lua code may call back into, which
	/// ahead-of-time compiled Unity builds need. Every callback in this class carries it for that
	/// reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBattle_UnitData(IntPtr L)
	{
		// lua_gettop returns the number of values on the stack, which for a fresh call is the
		// argument count.
		int count = LuaDLL.lua_gettop(L);

		// Only the argument-free form is accepted. For example, Battle.UnitData.New() builds an
		// object, while Battle.UnitData.New(5) falls to the error branch.
		if (count == 0)
		{
			// The new object goes onto the Lua stack as the single result, which is why the method
			// returns 1.
			Battle.UnitData obj = new Battle.UnitData();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error carrying this message. The return only satisfies the
			// int signature of a Lua C function.
			return LuaDLL.luaL_error(L, "invalid arguments to method: Battle.UnitData.New");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Only the cached Type is pushed, so every call hands scripts the same Type object.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_id(IntPtr L)
	{
		// Slot 1 holds the value being indexed. For t.id in Lua, that is t.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		// Casting a null reference yields null, so the check below sees it. A non-null object of
		// some other class would throw InvalidCastException here before any check runs.
		Battle.UnitData obj = (Battle.UnitData)o;

		// A null object means slot 1 held no Battle.UnitData. The Lua type of slot 1 then decides
		// which message the script sees.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A plain Lua table reaching this getter yields "unknown member name id". Any other
			// non-object, nil included, yields the "attempt to index" message.
			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name id");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index id on a nil value");
			}
		}

		// Push picks its overload from the static type of the field, so the Lua value's kind
		// follows the C# declaration of Battle.UnitData.id.
		LuaScriptMgr.Push(L, obj.id);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_type(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name type");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index type on a nil value");
			}
		}

		// This getter follows the same guard as get_id; only the field name in the messages and
		// the value pushed differ. All later getters repeat this shape.
		LuaScriptMgr.Push(L, obj.type);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isPet(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name isPet");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index isPet on a nil value");
			}
		}

		// The bool field reaches Lua through Push's bool overload, so scripts can test it directly
		// in a condition.
		LuaScriptMgr.Push(L, obj.isPet);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isPlayerRole(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name isPlayerRole");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index isPlayerRole on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.isPlayerRole);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_maxHp(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name maxHp");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index maxHp on a nil value");
			}
		}

		// The value is read as the C# field holds it; nothing here computes it from other fields.
		LuaScriptMgr.Push(L, obj.maxHp);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hp(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name hp");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index hp on a nil value");
			}
		}

		// hp and maxHp are separate fields, so a script reading hp gets only the stored value.
		LuaScriptMgr.Push(L, obj.hp);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_initenergy(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name initenergy");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index initenergy on a nil value");
			}
		}

		// initenergy and energy are stored separately, and reading one never touches the other.
		LuaScriptMgr.Push(L, obj.initenergy);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_energy(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name energy");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index energy on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.energy);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabModel(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabModel");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabModel on a nil value");
			}
		}

		// The prefab getters push the stored string as it is; no lookup or loading happens in this
		// wrapper.
		LuaScriptMgr.Push(L, obj.prefabModel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabFire1(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabFire1");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabFire1 on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabFire1);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabFire2(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabFire2");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabFire2 on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabFire2);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabBomb1(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabBomb1");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabBomb1 on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabBomb1);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefabHit1(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabHit1");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabHit1 on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.prefabHit1);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_name(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				// The message repeats the word because this pattern always writes "unknown member
				// name" followed by the field name, and here the field is called name.
				return LuaDLL.luaL_error(L, "unknown member name name");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index name on a nil value");
			}
		}

		// Reading name pushes the string held in the field at the time of the call.
		LuaScriptMgr.Push(L, obj.name);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_flag(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name flag");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index flag on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.flag);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_color(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name color");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index color on a nil value");
			}
		}

		// color is stored as an int, so scripts get back whatever number was last written through
		// set_color or by C# code.
		LuaScriptMgr.Push(L, obj.color);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enterTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name enterTime");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index enterTime on a nil value");
			}
		}

		// enterTime is pushed as the int held in the field; this wrapper applies no unit or
		// offset.
		LuaScriptMgr.Push(L, obj.enterTime);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_breakLevel(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name breakLevel");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index breakLevel on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.breakLevel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_petAttrType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name petAttrType");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index petAttrType on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.petAttrType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_petAttrValue(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name petAttrValue");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index petAttrValue on a nil value");
			}
		}

		// petAttrValue is pushed by itself; scripts that pair it with petAttrType read the two
		// separately.
		LuaScriptMgr.Push(L, obj.petAttrValue);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_dmg_factor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name dmg_factor");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index dmg_factor on a nil value");
			}
		}

		// dmg_factor is an array, so it goes through PushArray instead of Push. It is the only
		// array field in this wrapper.
		LuaScriptMgr.PushArray(L, obj.dmg_factor);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HorRotate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name HorRotate");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index HorRotate on a nil value");
			}
		}

		// HorRotate, VerRotate and VerDegree each have their own getter, and none reads the
		// others.
		LuaScriptMgr.Push(L, obj.HorRotate);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_VerRotate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name VerRotate");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index VerRotate on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.VerRotate);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_VerDegree(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name VerDegree");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index VerDegree on a nil value");
			}
		}

		// VerDegree is an int field, unlike the two bool rotation flags read just above.
		LuaScriptMgr.Push(L, obj.VerDegree);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_techColor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name techColor");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index techColor on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.techColor);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_techFloor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name techFloor");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index techFloor on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.techFloor);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_starLevel(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name starLevel");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index starLevel on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.starLevel);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_id(IntPtr L)
	{
		// The setters use the same slot 1 guard as the getters. A write to a nil value or a plain
		// table fails before slot 3 is read, so the field is left unchanged.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name id");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index id on a nil value");
			}
		}

		// Slot 3 holds the assigned value because a Lua field set passes the object, the key and
		// then the value; the cast to int truncates toward zero, so 7.9 becomes 7, and no range
		// check comes before the cast.
		obj.id = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_type(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name type");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index type on a nil value");
			}
		}

		// The same truncation as in set_id applies. Writing 2.5 to type stores 2, and -2.5 stores
		// -2.
		obj.type = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isPet(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name isPet");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index isPet on a nil value");
			}
		}

		// GetBoolean reads slot 3 and stores it as given. No other field changes when isPet is
		// set.
		obj.isPet = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isPlayerRole(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name isPlayerRole");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index isPlayerRole on a nil value");
			}
		}

		obj.isPlayerRole = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_maxHp(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name maxHp");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index maxHp on a nil value");
			}
		}

		// maxHp is a long, so the number from slot 3 is truncated to a 64-bit integer. For
		// example, 1500.9 is stored as 1500.
		obj.maxHp = (long)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_hp(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name hp");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index hp on a nil value");
			}
		}

		// hp is stored exactly as truncated. Nothing here compares it with maxHp or limits it to
		// zero or above.
		obj.hp = (long)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_initenergy(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name initenergy");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index initenergy on a nil value");
			}
		}

		// initenergy takes the int-truncated value from slot 3. energy is not reset or adjusted
		// when this field changes.
		obj.initenergy = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_energy(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name energy");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index energy on a nil value");
			}
		}

		// energy is written independently of initenergy. For example, writing 3.7 stores 3
		// whatever initenergy holds.
		obj.energy = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabModel(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabModel");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabModel on a nil value");
			}
		}

		// GetString reads slot 3 as the new prefab string. The old reference is simply replaced.
		obj.prefabModel = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabFire1(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabFire1");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabFire1 on a nil value");
			}
		}

		obj.prefabFire1 = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabFire2(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabFire2");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabFire2 on a nil value");
			}
		}

		obj.prefabFire2 = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabBomb1(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabBomb1");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabBomb1 on a nil value");
			}
		}

		obj.prefabBomb1 = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_prefabHit1(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name prefabHit1");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index prefabHit1 on a nil value");
			}
		}

		obj.prefabHit1 = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_name(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name name");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index name on a nil value");
			}
		}

		obj.name = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_flag(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name flag");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index flag on a nil value");
			}
		}

		// flag is written as a truncated int. A script writing 1.0 or 1.9 stores 1 either way.
		obj.flag = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_color(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name color");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index color on a nil value");
			}
		}

		obj.color = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enterTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name enterTime");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index enterTime on a nil value");
			}
		}

		// enterTime is an int, so fractional values from Lua lose their fraction. For example,
		// 12.75 becomes 12.
		obj.enterTime = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_breakLevel(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name breakLevel");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index breakLevel on a nil value");
			}
		}

		// breakLevel gets the truncated int; this setter applies no bounds.
		obj.breakLevel = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_petAttrType(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name petAttrType");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index petAttrType on a nil value");
			}
		}

		obj.petAttrType = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_petAttrValue(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name petAttrValue");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index petAttrValue on a nil value");
			}
		}

		// petAttrValue is written without reference to petAttrType, so scripts must set both when
		// they change together.
		obj.petAttrValue = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_dmg_factor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name dmg_factor");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index dmg_factor on a nil value");
			}
		}

		// GetArrayNumber<int> builds an int array from slot 3, and the field takes that array
		// whole. Entries absent from the new value are not carried over from the old array.
		obj.dmg_factor = LuaScriptMgr.GetArrayNumber<int>(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_HorRotate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name HorRotate");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index HorRotate on a nil value");
			}
		}

		// HorRotate is set from slot 3 as a bool. VerRotate and VerDegree keep their values.
		obj.HorRotate = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_VerRotate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name VerRotate");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index VerRotate on a nil value");
			}
		}

		obj.VerRotate = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_VerDegree(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name VerDegree");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index VerDegree on a nil value");
			}
		}

		// VerDegree takes the truncated int. For example, 45.6 stores 45.
		obj.VerDegree = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_techColor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name techColor");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index techColor on a nil value");
			}
		}

		obj.techColor = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_techFloor(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name techFloor");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index techFloor on a nil value");
			}
		}

		obj.techFloor = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_starLevel(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Battle.UnitData obj = (Battle.UnitData)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name starLevel");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index starLevel on a nil value");
			}
		}

		// starLevel is the last registered field and follows the same truncating int write as the
		// others.
		obj.starLevel = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// create is called with dot syntax and no arguments, as in Battle.UnitData.create(). Its
	/// object comes from the static factory rather than the plain constructor used by New.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int create(IntPtr L)
	{
		// CheckArgsCount requires exactly zero arguments. Calling the factory with colon syntax
		// would pass the library table as one argument and fail here.
		LuaScriptMgr.CheckArgsCount(L, 0);
		Battle.UnitData o = Battle.UnitData.create();
		// Whatever object the factory returns goes onto the stack as the one result.
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getWriter(IntPtr L)
	{
		// getWriter takes exactly one argument, the instance, so scripts call it as
		// data:getWriter().
		LuaScriptMgr.CheckArgsCount(L, 1);
		// GetNetObjectSelf reads slot 1 as the receiver and is given the type name
		// "Battle.UnitData".
		Battle.UnitData obj = (Battle.UnitData)LuaScriptMgr.GetNetObjectSelf(L, 1, "Battle.UnitData");
		// The object returned by getWriter is pushed as a Renvonor.SWriter. This wrapper neither
		// keeps nor inspects it.
		Renvonor.SWriter o = obj.getWriter();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int parseData(IntPtr L)
	{
		// parseData takes only the instance, so the call is data:parseData() with no extra
		// arguments.
		LuaScriptMgr.CheckArgsCount(L, 1);
		Battle.UnitData obj = (Battle.UnitData)LuaScriptMgr.GetNetObjectSelf(L, 1, "Battle.UnitData");
		// parseData returns nothing, so its effects live only in the object's own state.
		obj.parseData();
		// No value is pushed, so the Lua call yields no results.
		return 0;
	}
}
