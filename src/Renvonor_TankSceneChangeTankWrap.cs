/*
 * Exposes the Renvonor.TankSceneChangeTank component to Lua through LuaInterface. Register binds
 * two methods, a constructor stub, a type getter, an equality operator and one field accessor pair
 * under the type's full name, with MonoBehaviour as the base. Each callback reads its arguments
 * from the Lua stack L, calls into the C# object and returns the count of values it pushed.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class Renvonor_TankSceneChangeTankWrap
{
	public Renvonor_TankSceneChangeTankWrap() {}

	/// <summary>
	/// Cached Type object that GetClassType hands to Lua.
	/// </summary>
	private static Type classType = typeof(Renvonor.TankSceneChangeTank);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
		    new LuaMethod("setTank", setTank),
			new LuaMethod("setHelicopter", setHelicopter),
			new LuaMethod("New", _CreateRenvonor_TankSceneChangeTank),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("onLoadEnd", get_onLoadEnd, set_onLoadEnd),
		};

		LuaScriptMgr.RegisterLib(L, "Renvonor.TankSceneChangeTank", typeof(Renvonor.TankSceneChangeTank), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateRenvonor_TankSceneChangeTank(IntPtr L)
	{
		// Lua cannot build this component with New; the call raises a Lua error instead of
		// returning an instance.
		LuaDLL.luaL_error(L, "Renvonor.TankSceneChangeTank class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onLoadEnd(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Renvonor.TankSceneChangeTank obj = (Renvonor.TankSceneChangeTank)o;

		// A null self is reported two ways: a table in slot 1 means the field name is unknown on
		// it, anything else means indexing nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onLoadEnd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onLoadEnd on a nil value");
			}
		}

		LuaScriptMgr.PushObject(L, obj.onLoadEnd);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onLoadEnd(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Renvonor.TankSceneChangeTank obj = (Renvonor.TankSceneChangeTank)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onLoadEnd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onLoadEnd on a nil value");
			}
		}

		// The new list is read from stack slot 3, after the object and the field name.
		obj.onLoadEnd = (System.Collections.Generic.List<EventDelegate>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<EventDelegate>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setTank(IntPtr L)
	{
		// Requires exactly two arguments: the component in slot 1, checked against the type name,
		// and a string in slot 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.TankSceneChangeTank obj = (Renvonor.TankSceneChangeTank)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Renvonor.TankSceneChangeTank");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.setTank(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setHelicopter(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.TankSceneChangeTank obj = (Renvonor.TankSceneChangeTank)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Renvonor.TankSceneChangeTank");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.setHelicopter(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Uses UnityEngine.Object's == operator; arguments that are not Unity objects become null
		// through as, so two of them compare equal.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
