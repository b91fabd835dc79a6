/*
 * Exposes the Unity component Race.JWDynamicLoadScrollview to Lua through the LuaInterface binding
 * layer. Register must run against a Lua state before any script uses the type. It binds each
 * static callback below to a Lua-visible name. Every callback then reads its arguments from the
 * Lua stack at L and returns how many results it pushed. The four edge callbacks are exposed as
 * read/write fields whose setters take either a Lua function or a .NET delegate. The plain methods
 * forward self and the converted arguments to the component.
 */
using System;
using LuaInterface;

public class Race_JWDynamicLoadScrollviewWrap
{
	/// <summary>
	/// Type value handed back to Lua by GetClassType.
	/// </summary>
	private static System.Type classType = typeof(Race.JWDynamicLoadScrollview);

	public static void Register(System.IntPtr L)
	{
		// Each entry pairs the name Lua scripts use with the callback that serves it. The "__eq"
		// entry routes Lua's == between two values of this type to Lua_Eq.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("check", check),
			new LuaMethod("setContainer", setContainer),
			new LuaMethod("setneedCheck", setneedCheck),
			new LuaMethod("setDuration", setDuration),
			new LuaMethod("setMaxSize", setMaxSize),
			new LuaMethod("New", _CreateRace_JWDynamicLoadScrollview),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry gives a getter and a setter. Reading obj.onRightNeedAdd in Lua runs the
		// getter, and assigning to it runs the setter.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("onRightNeedAdd", get_onRightNeedAdd, set_onRightNeedAdd),
			new LuaField("onLeftNeedAdd", get_onLeftNeedAdd, set_onLeftNeedAdd),
			new LuaField("onTopNeedAdd", get_onTopNeedAdd, set_onTopNeedAdd),
			new LuaField("onBottomNeedAdd", get_onBottomNeedAdd, set_onBottomNeedAdd),
		};

		// Registers the method and field tables under the dotted name scripts use, with
		// MonoBehaviour passed as the base type.
		LuaScriptMgr.RegisterLib(L, "Race.JWDynamicLoadScrollview", typeof(Race.JWDynamicLoadScrollview), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateRace_JWDynamicLoadScrollview(IntPtr L)
	{
		// luaL_error raises a Lua error, so a script that calls New gets an error instead of an
		// instance, and the return below is not reached in normal Lua error handling.
		LuaDLL.luaL_error(L, "Race.JWDynamicLoadScrollview class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
	    // Pushes the cached Type as the single result.
	    LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onRightNeedAdd(IntPtr L)
	{
		// Slot 1 holds the value being indexed. A null result means no .NET object was found
		// there.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.JWDynamicLoadScrollview obj = (Race.JWDynamicLoadScrollview)o;

		// The message depends on what was indexed. A Lua table in slot 1 gets "unknown member
		// name", and any other value gets "attempt to index ... on a nil value".
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onRightNeedAdd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onRightNeedAdd on a nil value");
			}
		}

		// Pushes the delegate stored in the field as the one result.
		LuaScriptMgr.Push(L, obj.onRightNeedAdd);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onLeftNeedAdd(IntPtr L)
	{
		// Same lookup and error handling as get_onRightNeedAdd, applied to the left-edge field.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.JWDynamicLoadScrollview obj = (Race.JWDynamicLoadScrollview)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onLeftNeedAdd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onLeftNeedAdd on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.onLeftNeedAdd);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onTopNeedAdd(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.JWDynamicLoadScrollview obj = (Race.JWDynamicLoadScrollview)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onTopNeedAdd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onTopNeedAdd on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.onTopNeedAdd);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onBottomNeedAdd(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.JWDynamicLoadScrollview obj = (Race.JWDynamicLoadScrollview)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onBottomNeedAdd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onBottomNeedAdd on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.onBottomNeedAdd);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onRightNeedAdd(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.JWDynamicLoadScrollview obj = (Race.JWDynamicLoadScrollview)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onRightNeedAdd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onRightNeedAdd on a nil value");
			}
		}

		// The assigned value is read from slot 3. Its Lua type decides whether it is wrapped as a
		// Lua function or converted as a .NET object.
		LuaTypes type = LuaDLL.lua_type(L, 3);

		if (type == LuaTypes.LUA_TFUNCTION)
		{
			 // A Lua function is wrapped in a C# lambda. On each call, BeginPCall returns a stack
			 // position, param0 is pushed, PCall(top, 1) calls the function with that one
			 // argument, and EndPCall(top) closes the call at the same position.
			 LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			 // The lambda captures L and func from this setter call. The handler therefore keeps
			 // calling into this Lua state after the setter returns.
			 obj.onRightNeedAdd = (param0) =>
			 {
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			 };
		}
		else
		{
			// Any other value is converted by GetNetObject and cast to
			// UIEventListener.VoidDelegate. This lets an existing .NET delegate be assigned
			// directly.
			obj.onRightNeedAdd = (UIEventListener.VoidDelegate)LuaScriptMgr.GetNetObject(L, 3, typeof(UIEventListener.VoidDelegate));
		}
		
		// An assignment pushes nothing, so zero results.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onLeftNeedAdd(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.JWDynamicLoadScrollview obj = (Race.JWDynamicLoadScrollview)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onLeftNeedAdd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onLeftNeedAdd on a nil value");
			}
		}

		// Same two branches as set_onRightNeedAdd, storing into the left-edge field.
		LuaTypes type = LuaDLL.lua_type(L, 3);

		if (type == LuaTypes.LUA_TFUNCTION)
		{
			 LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			 obj.onLeftNeedAdd = (param0) =>
			 {
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			 };
		}
		else
		{
			obj.onLeftNeedAdd = (UIEventListener.VoidDelegate)LuaScriptMgr.GetNetObject(L, 3, typeof(UIEventListener.VoidDelegate));
		}
		
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onTopNeedAdd(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.JWDynamicLoadScrollview obj = (Race.JWDynamicLoadScrollview)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onTopNeedAdd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onTopNeedAdd on a nil value");
			}
		}

		LuaTypes type = LuaDLL.lua_type(L, 3);

		if (type == LuaTypes.LUA_TFUNCTION)
		{
			 LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			 obj.onTopNeedAdd = (param0) =>
			 {
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			 };
		}
		else
		{
			obj.onTopNeedAdd = (UIEventListener.VoidDelegate)LuaScriptMgr.GetNetObject(L, 3, typeof(UIEventListener.VoidDelegate));
		}
		
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onBottomNeedAdd(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Race.JWDynamicLoadScrollview obj = (Race.JWDynamicLoadScrollview)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name onBottomNeedAdd");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index onBottomNeedAdd on a nil value");
			}
		}

		LuaTypes type = LuaDLL.lua_type(L, 3);

		if (type == LuaTypes.LUA_TFUNCTION)
		{
			 LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			 obj.onBottomNeedAdd = (param0) =>
			 {
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			 };
		}
		else
		{
			obj.onBottomNeedAdd = (UIEventListener.VoidDelegate)LuaScriptMgr.GetNetObject(L, 3, typeof(UIEventListener.VoidDelegate));
		}
		
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int check(IntPtr L)
	{
		// The count includes self, so obj:check() with no extra arguments passes 1.
		LuaScriptMgr.CheckArgsCount(L, 1);
		Race.JWDynamicLoadScrollview obj = (Race.JWDynamicLoadScrollview)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.JWDynamicLoadScrollview");
		obj.check();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setContainer(IntPtr L)
	{
		// Two slots: the component as self, then the GameObject fetched from slot 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.JWDynamicLoadScrollview obj = (Race.JWDynamicLoadScrollview)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.JWDynamicLoadScrollview");
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.setContainer(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setneedCheck(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.JWDynamicLoadScrollview obj = (Race.JWDynamicLoadScrollview)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.JWDynamicLoadScrollview");
		// Slot 2 is read as a boolean and passed through unchanged.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.setneedCheck(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setDuration(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.JWDynamicLoadScrollview obj = (Race.JWDynamicLoadScrollview)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.JWDynamicLoadScrollview");
		// Lua numbers arrive as double and are narrowed to float. For example, 0.1 becomes the
		// nearest float value.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.setDuration(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setMaxSize(IntPtr L)
	{
		// Three slots: self and two numbers.
		LuaScriptMgr.CheckArgsCount(L, 3);
		Race.JWDynamicLoadScrollview obj = (Race.JWDynamicLoadScrollview)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.JWDynamicLoadScrollview");
		// The double-to-int cast truncates toward zero. For example, 3.7 gives 3 and -3.7 gives
		// -3.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.setMaxSize(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// `as` yields null for any value that is not a UnityEngine.Object. The comparison uses
		// UnityEngine.Object's overloaded ==, so two non-Unity values (both null) compare equal.
		// Unity's operator also treats a destroyed object as equal to null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
