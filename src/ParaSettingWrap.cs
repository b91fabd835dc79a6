/*
 * Exposes ParaSetting to Lua: Register builds a table of methods and a table of fields, all native
 * callbacks, and passes both to LuaScriptMgr.RegisterLib under the name ParaSetting with
 * MonoBehaviour as the base type. Each callback reads its arguments from the Lua stack of L and
 * returns how many values it pushed. Scripts cannot create instances. They work with existing ones
 * through the StringPara, FloatPara and BoolPara accessors and compare them with __eq.
 */
using LuaInterface;

public class ParaSettingWrap
{
	/// <summary>
	/// Pushed to Lua unchanged by GetClassType.
	/// </summary>
	static System.Type classType = typeof(ParaSetting);

	public static void Register(System.IntPtr L)
	{
		// New is bound to a callback that raises a Lua error, so ParaSetting instances cannot be
		// created from Lua.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", _CreateParaSetting),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq)
		};

		// Each field pairs a getter and a setter. Both find the object at stack index 1, and the
		// setter also reads the new value at index 3.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("StringPara", get_StringPara, set_StringPara),
			new LuaField("FloatPara", get_FloatPara, set_FloatPara),
			new LuaField("BoolPara", get_BoolPara, set_BoolPara)
		};

		LuaScriptMgr.RegisterLib(L, "ParaSetting", typeof(ParaSetting), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateParaSetting(System.IntPtr L)
	{
		// Any call to ParaSetting.New from Lua ends in this error. The return of 0 means nothing
		// is pushed.
		LuaDLL.luaL_error(L, "ParaSetting class does not have a constructor function");
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_StringPara(System.IntPtr L)
	{
		// Index 1 holds the object being indexed, and GetLuaObject maps it back to its C#
		// instance.
		object o = LuaScriptMgr.GetLuaObject(L, 1);

		ParaSetting obj = (ParaSetting)o;

		// When no instance is found, the error text depends on the Lua type at index 1. A table is
		// reported as an unknown member, and anything else, such as nil, is reported as indexing a
		// nil value.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name StringPara");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index StringPara on a nil value");
			}
		}

		// The string is pushed as the single result, which is why the method returns 1.
		LuaScriptMgr.Push(L, obj.StringPara);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FloatPara(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);

		ParaSetting obj = (ParaSetting)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name FloatPara");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index FloatPara on a nil value");
			}
		}

		// The float is pushed back to Lua as a number.
		LuaScriptMgr.Push(L, obj.FloatPara);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BoolPara(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);

		ParaSetting obj = (ParaSetting)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name BoolPara");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index BoolPara on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.BoolPara);
		return 1;
	}
	

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_StringPara(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);

		ParaSetting obj = (ParaSetting)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name StringPara");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index StringPara on a nil value");
			}
		}

		// Index 3 is the assigned value. Index 2 holds the key, which is not read because this
		// setter is bound to one field.
		obj.StringPara = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_FloatPara(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);

		ParaSetting obj = (ParaSetting)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name FloatPara");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index FloatPara on a nil value");
			}
		}

		// Lua numbers arrive as double and are narrowed to float, so 0.1 is stored as the nearest
		// float, 0.100000001.
		obj.FloatPara = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_BoolPara(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);

		ParaSetting obj = (ParaSetting)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name BoolPara");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index BoolPara on a nil value");
			}
		}

		obj.BoolPara = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		// Both operands are cast to UnityEngine.Object, so == uses Unity's overloaded equality: it
		// compares object identity and treats a destroyed object as equal to null.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        bool o = obj1 == obj2;
        LuaScriptMgr.Push(L, o);
        return 1;
	}
}
