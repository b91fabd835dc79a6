/*
 * Exposes JWWebView, a MonoBehaviour, to Lua with openWebView, closeWebView and a readable and
 * writable completeCallBack field. The setter lets Lua assign a plain Lua function, which it wraps
 * in a UIEventListener.BoolDelegate. C# code that later invokes completeCallBack then calls back
 * into that Lua function. New raises an error, so scripts use an existing component.
 */
using System;
using UnityEngine;
using LuaInterface;
public class JWWebViewWrap
{
	static Type classType = typeof(JWWebView);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("openWebView", openWebView),
			new LuaMethod("closeWebView", closeWebView),
			new LuaMethod("New", _CreateJWWebView),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// completeCallBack is the only field; reads go to get_completeCallBack and writes to
		// set_completeCallBack.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("completeCallBack", get_completeCallBack, set_completeCallBack),
		};

		LuaScriptMgr.RegisterLib(L, "JWWebView", typeof(JWWebView), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateJWWebView(IntPtr L)
	{
		LuaDLL.luaL_error(L, "JWWebView class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_completeCallBack(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JWWebView obj = (JWWebView)o;

		// Same error split as the other field accessors: a table in slot 1 reports an unknown
		// member, any other value reports indexing nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name completeCallBack");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index completeCallBack on a nil value");
			}
		}

		// Pushes the stored delegate itself, not the Lua function it may wrap.
		LuaScriptMgr.Push(L, obj.completeCallBack);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_completeCallBack(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JWWebView obj = (JWWebView)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name completeCallBack");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index completeCallBack on a nil value");
			}
		}

		// The value being assigned sits in slot 3, after the object and the key.
		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			// A value that is not a Lua function, such as a delegate obtained from C#, is cast to
			// BoolDelegate directly.
			obj.completeCallBack = (UIEventListener.BoolDelegate)LuaScriptMgr.GetNetObject(L, 3, typeof(UIEventListener.BoolDelegate));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			// Each invocation pushes both arguments in order and calls the Lua function with 2 of
			// them; BeginPCall and EndPCall bracket the call around the saved stack top.
			obj.completeCallBack = (param0, param1) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.Push(L, param1);
				func.PCall(top, 2);
				func.EndPCall(top);
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int openWebView(IntPtr L)
	{
		// Two slots: the web view itself and the string handed to openWebView.
		LuaScriptMgr.CheckArgsCount(L, 2);
		JWWebView obj = (JWWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JWWebView");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.openWebView(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int closeWebView(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		JWWebView obj = (JWWebView)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JWWebView");
		obj.closeWebView();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// Values that are not Unity objects turn into null through as and so compare equal to each
		// other; Unity objects compare with Unity's overloaded ==.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
