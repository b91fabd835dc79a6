/*
 * Exposes the NoticeAppStateChange component, a UnityEngine.MonoBehaviour type, to Lua scripts
 * through LuaInterface. Register builds a table of methods and two callback fields and passes them
 * to LuaScriptMgr.RegisterLib. Each other static method is a Lua C function: it reads its
 * arguments from the Lua stack at L and returns how many results it pushed. The field accessors
 * take their target object from stack slot 1. The setters accept either a Lua function or a
 * matching .NET delegate and store it as a NoticeAppStateChange.callback.
 */
using System;
using LuaInterface;

public class NoticeAppStateChangeWrap
{
	public NoticeAppStateChangeWrap() { }
	private static Type classType = typeof(NoticeAppStateChange);

	public static void Register(IntPtr L)
	{
		// "New" maps to a function that only raises a Lua error, so Lua code cannot create this
		// component through New.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", _CreateNoticeAppStateChange),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("onRecoverFocusCbk", get_onRecoverFocusCbk, set_onRecoverFocusCbk),
			new LuaField("onLoseFocusCbk", get_onLoseFocusCbk, set_onLoseFocusCbk),
		};

		LuaScriptMgr.RegisterLib(L, "NoticeAppStateChange", typeof(NoticeAppStateChange), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateNoticeAppStateChange(IntPtr L)
	{
		LuaDLL.luaL_error(L, "NoticeAppStateChange class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onRecoverFocusCbk(IntPtr L)
	{
		// Slot 1 holds the indexed object. When it resolves to null, the error message tells a
		// plain Lua table (unknown member) apart from any other value, such as nil.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NoticeAppStateChange obj = (NoticeAppStateChange)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onRecoverFocusCbk");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onRecoverFocusCbk on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.onRecoverFocusCbk);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onLoseFocusCbk(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NoticeAppStateChange obj = (NoticeAppStateChange)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onLoseFocusCbk");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onLoseFocusCbk on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.onLoseFocusCbk);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onRecoverFocusCbk(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NoticeAppStateChange obj = (NoticeAppStateChange)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onRecoverFocusCbk");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onRecoverFocusCbk on a nil value");
			}
		}

		// In a field assignment Lua passes the object, the key and the value, so the new value
		// sits in slot 3.
		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		// A value that is not a Lua function, such as a delegate already wrapped from C#, is
		// converted directly to the callback delegate type.
		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 obj.onRecoverFocusCbk = (NoticeAppStateChange.callback)LuaScriptMgr.GetNetObject(L, 3, typeof(NoticeAppStateChange.callback));
		}
		else
		{
			// A Lua function is wrapped in a parameterless closure that keeps the LuaFunction
			// reference and calls it with no arguments whenever the delegate is invoked.
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.onRecoverFocusCbk = () =>
			{
				func.Call();
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onLoseFocusCbk(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NoticeAppStateChange obj = (NoticeAppStateChange)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onLoseFocusCbk");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onLoseFocusCbk on a nil value");
			}
		}

		// Applies the same two-way conversion as set_onRecoverFocusCbk, but stores the result in
		// onLoseFocusCbk.
		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 obj.onLoseFocusCbk = (NoticeAppStateChange.callback)LuaScriptMgr.GetNetObject(L, 3, typeof(NoticeAppStateChange.callback));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.onLoseFocusCbk = () =>
			{
				func.Call();
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The as casts yield null for values that are not UnityEngine.Object, so two such values
		// compare equal. Unity's overloaded == also makes a destroyed object compare equal to
		// null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
