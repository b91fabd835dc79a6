/*
 * Exposes BaseMoveLogic to Lua scripts. Register hands the Lua state a method table and four field
 * accessors under the name BaseMoveLogic. Every accessor is a static callback that takes the raw
 * Lua state, finds the target object in stack slot 1 and returns how many values it left on the
 * stack. Getters push the field's current value, and setters convert slot 3 to the field's type
 * and assign it.
 */
using System;
using LuaInterface;

public class BaseMoveLogicWrap
{
	public static void Register(IntPtr L)
	{
		// New only raises an error, GetClassType returns the wrapped Type, and __eq gives Lua an
		// equality test for two BaseMoveLogic values.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", _CreateBaseMoveLogic),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};
		
		// Each entry pairs a Lua-visible name with its getter and setter; the names match the C#
		// fields exactly, leading underscores included.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("_transform", get__transform, set__transform),
			new LuaField("_targetUnit", get__targetUnit, set__targetUnit),
			new LuaField("_index", get__index, set__index),
			new LuaField("_endPosition", get__endPosition, set__endPosition),
		};

		// Registers the class under the Lua name BaseMoveLogic, with UnityEngine.MonoBehaviour
		// passed as its base type.
		LuaScriptMgr.RegisterLib(L, "BaseMoveLogic", typeof(BaseMoveLogic), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateBaseMoveLogic(IntPtr L)
	{
		// Calling New from Lua raises a Lua error, so scripts cannot build a BaseMoveLogic
		// themselves.
		LuaDLL.luaL_error(L, "BaseMoveLogic class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Returns 1 because one value, the cached Type, is left on the stack; getters return 1 and
		// setters 0 by the same rule.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get__transform(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BaseMoveLogic obj = (BaseMoveLogic)o;

		// A null here means slot 1 did not hold a BaseMoveLogic, and the error text is chosen from
		// the Lua type found there.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A plain Lua table in slot 1 is reported as an unknown member; anything else, such as
			// nil, is reported as indexing a nil value.
			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name _transform");
			else
				LuaDLL.luaL_error(L, "attempt to index _transform on a nil value");
		}

		LuaScriptMgr.Push(L, obj._transform);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get__targetUnit(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BaseMoveLogic obj = (BaseMoveLogic)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name _targetUnit");
			else
				LuaDLL.luaL_error(L, "attempt to index _targetUnit on a nil value");
		}

		LuaScriptMgr.Push(L, obj._targetUnit);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get__index(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BaseMoveLogic obj = (BaseMoveLogic)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name _index");
			else
				LuaDLL.luaL_error(L, "attempt to index _index on a nil value");
		}

		LuaScriptMgr.Push(L, obj._index);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get__endPosition(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BaseMoveLogic obj = (BaseMoveLogic)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name _endPosition");
			else
				LuaDLL.luaL_error(L, "attempt to index _endPosition on a nil value");
		}

		LuaScriptMgr.Push(L, obj._endPosition);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set__transform(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BaseMoveLogic obj = (BaseMoveLogic)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name _transform");
			else
				LuaDLL.luaL_error(L, "attempt to index _transform on a nil value");
		}

		// The setter reads the new value from slot 3, with the object still in slot 1, and fetches
		// it as a Transform through the Unity-object lookup.
		obj._transform = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set__targetUnit(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BaseMoveLogic obj = (BaseMoveLogic)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name _targetUnit");
			else
				LuaDLL.luaL_error(L, "attempt to index _targetUnit on a nil value");
		}

		obj._targetUnit = (Unit)LuaScriptMgr.GetUnityObject(L, 3, typeof(Unit));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set__index(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BaseMoveLogic obj = (BaseMoveLogic)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name _index");
			else
				LuaDLL.luaL_error(L, "attempt to index _index on a nil value");
		}

		// The int cast drops any fractional part toward zero, so 2.9 stores 2 and -2.9 stores -2.
		obj._index = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set__endPosition(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		BaseMoveLogic obj = (BaseMoveLogic)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
				LuaDLL.luaL_error(L, "unknown member name _endPosition");
			else
				LuaDLL.luaL_error(L, "attempt to index _endPosition on a nil value");
		}

		// The whole Vector3 is read from slot 3 and replaces all three components of the field at
		// once.
		obj._endPosition = LuaScriptMgr.GetVector3(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)  
	{ 
		LuaScriptMgr.CheckArgsCount(L, 2); 
		// Any argument that is not a UnityEngine.Object becomes null through the as-cast, so two
		// such values compare equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Unity's overloaded == is used here, under which a destroyed object also equals null.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	} 

	static Type classType = typeof(BaseMoveLogic);
}
