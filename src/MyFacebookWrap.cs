/*
 * Exposes MyFacebook to Lua. Register installs a library named MyFacebook whose methods and
 * callback fields forward to a MyFacebook instance, and it must run on a Lua state before scripts
 * use that name. Each method reads self from stack slot 1 and its arguments from the slots after
 * it. Where a callback is expected, a Lua function is wrapped in a C# delegate that calls back
 * into Lua with the string results. The three field accessors read or replace the delegates stored
 * on the instance.
 */
using System;
using LuaInterface;
using UnityEngine;



public class MyFacebookWrap
{
	/// <summary>
	/// Cached type object that GetClassType pushes, so Lua can get the .NET type without reflection
	/// at each call.
	/// </summary>
	static Type classType = typeof(MyFacebook);

	public static void Register(IntPtr L)
	{
		// Names on the left are the ones Lua scripts call; "New" maps to the constructor wrapper
		// rather than to a MyFacebook member.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("login", login),
			new LuaMethod("logOut", logOut),
			new LuaMethod("getInvitableFriends", getInvitableFriends),
			new LuaMethod("inviteFriendJoinGame", inviteFriendJoinGame),
			new LuaMethod("isLikeFBPage", isLikeFBPage),
			new LuaMethod("New", _CreateMyFacebook),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Each field pairs a getter and a setter, so reading or assigning these names from Lua
		// runs the wrappers below.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("gotFriendListCallback", get_gotFriendListCallback, set_gotFriendListCallback),
			new LuaField("inviteFriendCallback", get_inviteFriendCallback, set_inviteFriendCallback),
			new LuaField("gotLikeStateCallback", get_gotLikeStateCallback, set_gotLikeStateCallback),
		};

		// Registers the methods and fields as a Lua library under the name MyFacebook, with object
		// as the base type.
		LuaScriptMgr.RegisterLib(L, "MyFacebook", typeof(MyFacebook), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateMyFacebook(IntPtr L)
	{
		// Lua passes constructor arguments on the stack, so the stack height is the argument
		// count.
		int count = LuaDLL.lua_gettop(L);

		// Only the parameterless form is supported: MyFacebook.New() gives count 0 and pushes one
		// new object, and the return value 1 tells Lua that one result was pushed.
		if (count == 0)
		{
			MyFacebook obj = new MyFacebook();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		// Any other argument count, such as New(x) with count 1, is reported as a Lua error.
		LuaDLL.luaL_error(L, "invalid arguments to method: MyFacebook.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_gotFriendListCallback(IntPtr L)
	{
		// For a field read, slot 1 holds the object being indexed.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MyFacebook obj = (MyFacebook)o;

		// The error text depends on what was indexed: a table that is not a MyFacebook gets
		// "unknown member", and any other value is treated as indexing nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name gotFriendListCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index gotFriendListCallback on a nil value");
			}
		}

		// Pushes the stored delegate itself as the single result.
		LuaScriptMgr.Push(L, obj.gotFriendListCallback);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_inviteFriendCallback(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MyFacebook obj = (MyFacebook)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name inviteFriendCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index inviteFriendCallback on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.inviteFriendCallback);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_gotLikeStateCallback(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MyFacebook obj = (MyFacebook)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name gotLikeStateCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index gotLikeStateCallback on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.gotLikeStateCallback);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_gotFriendListCallback(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MyFacebook obj = (MyFacebook)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name gotFriendListCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index gotFriendListCallback on a nil value");
			}
		}

		// For a field assignment, slot 2 holds the member name and slot 3 holds the value being
		// assigned.
		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		// A value that is not a Lua function is converted as a .NET object to the delegate type.
		if (funcType != LuaTypes.LUA_TFUNCTION)
		 {
			 obj.gotFriendListCallback = (MyFacebook.resultCallback)LuaScriptMgr.GetNetObject(L, 3, typeof(MyFacebook.resultCallback));
		 }
		 else
		 {
			// A Lua function is wrapped in a closure, so the stored delegate calls back into Lua
			// each time it runs.
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.gotFriendListCallback = (System.String param0) =>
			{
				// Saves the stack top, pushes the string as the only argument, calls the function
				// with 1 argument, and restores the stack so repeated callbacks do not leave
				// values behind.
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}
		
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_inviteFriendCallback(IntPtr L)
	{
		// Same pattern as set_gotFriendListCallback, applied to inviteFriendCallback.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MyFacebook obj = (MyFacebook)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name inviteFriendCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index inviteFriendCallback on a nil value");
			}
		}

		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		 {
			 obj.inviteFriendCallback = (MyFacebook.resultCallback)LuaScriptMgr.GetNetObject(L, 3, typeof(MyFacebook.resultCallback));
		 }
		 else
		 {
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.inviteFriendCallback = (System.String param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}
		
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_gotLikeStateCallback(IntPtr L)
	{
		// Same pattern as set_gotFriendListCallback, applied to gotLikeStateCallback.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MyFacebook obj = (MyFacebook)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name gotLikeStateCallback");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index gotLikeStateCallback on a nil value");
			}
		}

		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		 {
			 obj.gotLikeStateCallback = (MyFacebook.resultCallback)LuaScriptMgr.GetNetObject(L, 3, typeof(MyFacebook.resultCallback));
		 }
		 else
		 {
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			obj.gotLikeStateCallback = (System.String param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}
		
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int login(IntPtr L)
	{
		// Expects exactly two stack values: self, called with colon syntax, and the callback.
		LuaScriptMgr.CheckArgsCount(L, 2);
		MyFacebook obj = (MyFacebook)LuaScriptMgr.GetNetObjectSelf(L, 1, "MyFacebook");
		// SdkBase.callback takes two strings, unlike the single-string MyFacebook.resultCallback
		// used elsewhere.
		SdkBase.callback arg0 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			arg0 = (SdkBase.callback)LuaScriptMgr.GetNetObject(L, 2, typeof(SdkBase.callback));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// Forwards both strings in order, so PCall is told there are 2 arguments.
			arg0 = (System.String param0, System.String param1) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.Push(L, param1);
				func.PCall(top, 2);
				func.EndPCall(top);
			};
		}
		
		// The wrapped callback is passed straight to login; this wrapper pushes nothing, so it
		// returns 0 results.
		obj.login(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int logOut(IntPtr L)
	{
		// Only self is expected.
		LuaScriptMgr.CheckArgsCount(L, 1);
		MyFacebook obj = (MyFacebook)LuaScriptMgr.GetNetObjectSelf(L, 1, "MyFacebook");
		obj.logOut();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInvitableFriends(IntPtr L)
	{
		// Self plus one callback, which receives a single string.
		LuaScriptMgr.CheckArgsCount(L, 2);
		MyFacebook obj = (MyFacebook)LuaScriptMgr.GetNetObjectSelf(L, 1, "MyFacebook");
		MyFacebook.resultCallback arg0 = null;
		LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaTypes.LUA_TFUNCTION)
		{
			arg0 = (MyFacebook.resultCallback)LuaScriptMgr.GetNetObject(L, 2, typeof(MyFacebook.resultCallback));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			arg0 = (System.String param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}
		
		obj.getInvitableFriends(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int inviteFriendJoinGame(IntPtr L)
	{
		// Self, a string argument, and the callback in slot 3.
		LuaScriptMgr.CheckArgsCount(L, 3);
		MyFacebook obj = (MyFacebook)LuaScriptMgr.GetNetObjectSelf(L, 1, "MyFacebook");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		MyFacebook.resultCallback arg1 = null;
		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			arg1 = (MyFacebook.resultCallback)LuaScriptMgr.GetNetObject(L, 3, typeof(MyFacebook.resultCallback));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			arg1 = (System.String param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}
		
		obj.inviteFriendJoinGame(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isLikeFBPage(IntPtr L)
	{
		// Same layout as inviteFriendJoinGame: self, a string, then the callback.
		LuaScriptMgr.CheckArgsCount(L, 3);
		MyFacebook obj = (MyFacebook)LuaScriptMgr.GetNetObjectSelf(L, 1, "MyFacebook");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		MyFacebook.resultCallback arg1 = null;
		LuaTypes funcType3 = LuaDLL.lua_type(L, 3);

		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			arg1 = (MyFacebook.resultCallback)LuaScriptMgr.GetNetObject(L, 3, typeof(MyFacebook.resultCallback));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			arg1 = (System.String param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}
		
		// Results come back only through the callback; nothing is returned to Lua directly.
		obj.isLikeFBPage(arg0, arg1);
		return 0;
	}
}
