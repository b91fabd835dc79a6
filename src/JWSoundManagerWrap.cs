/*
 * Exposes the JWSoundManager singleton to Lua: Register builds a table of static callbacks plus
 * one field entry and hands them to LuaScriptMgr.RegisterLib under the name JWSoundManager. Every
 * callback follows the Lua C function contract: it reads its arguments from the Lua stack by slot,
 * forwards them to the manager and returns how many values it pushed. Method callbacks take the
 * manager itself from slot 1, so Lua calls them with a colon on the object returned by
 * GetInstance. GetInstance is the way to get that object, since New only raises an error.
 */
using System;
using UnityEngine;
using Race;
using LuaInterface;
public class JWSoundManagerWrap
{
	static Type classType = typeof(JWSoundManager);

	public static void Register(IntPtr L)
	{
		// Each string is the key Lua scripts use, paired with the static callback below that
		// performs the call; Lua_Eq sits under __eq, the metamethod name Lua consults for ==.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetInstance", GetInstance),
			new LuaMethod("setPlaySound", setPlaySound),
			new LuaMethod("setPlayMusic", setPlayMusic),
			new LuaMethod("getId", getId),
			new LuaMethod("PlaySound", PlaySound),
			new LuaMethod("PlayMusic", PlayMusic),
			new LuaMethod("StopMusic", StopMusic),
			new LuaMethod("PlayMusicWithPath", PlayMusicWithPath),
			new LuaMethod("StopSound", StopSound),
			new LuaMethod("getSoundObj", getSoundObj),
			new LuaMethod("removeSoundObj", removeSoundObj),
			new LuaMethod("New", _CreateJWSoundManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// index is exposed as a property: reading it in Lua runs get_index and assigning it runs
		// set_index.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("index", get_index, set_index),
		};

		LuaScriptMgr.RegisterLib(L, "JWSoundManager", typeof(JWSoundManager), regs, fields, typeof(Singleton<JWSoundManager>));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateJWSoundManager(IntPtr L)
	{
		// luaL_error raises a Lua error and does not return normally, so Lua code cannot create
		// instances this way; the 0 below only satisfies the signature.
		LuaDLL.luaL_error(L, "JWSoundManager class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		// One value, the System.Type of JWSoundManager, was pushed, hence 1.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_index(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JWSoundManager obj = (JWSoundManager)o;

		// A missing object is reported in Lua terms: a table in slot 1 means a lookup of an
		// unknown member, any other value means indexing nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name index");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index index on a nil value");
			}
		}

		// Reached only with a non-null object, because luaL_error above does not return.
		LuaScriptMgr.Push(L, obj.index);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_index(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		JWSoundManager obj = (JWSoundManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name index");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index index on a nil value");
			}
		}

		// Slot 3 holds the assigned value; the number is cast to Int64, so a fraction is dropped
		// toward zero (2.9 stores 2).
		obj.index = (System.Int64)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInstance(IntPtr L)
	{
		// The count is zero because no self is expected, so Lua calls this with a dot,
		// JWSoundManager.GetInstance(), not a colon.
		LuaScriptMgr.CheckArgsCount(L, 0);
		JWSoundManager o = JWSoundManager.GetInstance();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setPlaySound(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The count of 2 includes self: slot 1 is the manager and slot 2 the flag, as in
		// setPlayMusic below.
		JWSoundManager obj = (JWSoundManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JWSoundManager");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.setPlaySound(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setPlayMusic(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		JWSoundManager obj = (JWSoundManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JWSoundManager");
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.setPlayMusic(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getId(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		JWSoundManager obj = (JWSoundManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JWSoundManager");
		System.Int64 o = obj.getId();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlaySound(IntPtr L)
	{
		// Four slots are self, the Int64 id, the AudioClip and the bool, so mgr:PlaySound(7, clip,
		// false) fills slots 1 to 4.
		LuaScriptMgr.CheckArgsCount(L, 4);
		JWSoundManager obj = (JWSoundManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JWSoundManager");
		System.Int64 arg0 = (System.Int64)LuaScriptMgr.GetNumber(L, 2);
		AudioClip arg1 = (AudioClip)LuaScriptMgr.GetUnityObject(L, 3, typeof(AudioClip));
		bool arg2 = LuaScriptMgr.GetBoolean(L, 4);
		obj.PlaySound(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayMusic(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		JWSoundManager obj = (JWSoundManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JWSoundManager");
		AudioClip arg0 = (AudioClip)LuaScriptMgr.GetUnityObject(L, 2, typeof(AudioClip));
		obj.PlayMusic(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopMusic(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		JWSoundManager obj = (JWSoundManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JWSoundManager");
		obj.StopMusic();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayMusicWithPath(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		JWSoundManager obj = (JWSoundManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JWSoundManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.PlayMusicWithPath(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopSound(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		JWSoundManager obj = (JWSoundManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JWSoundManager");
		// The id is truncated to Int64 the same way as in PlaySound, so passing the same Lua
		// number reaches the same id.
		System.Int64 arg0 = (System.Int64)LuaScriptMgr.GetNumber(L, 2);
		obj.StopSound(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getSoundObj(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		JWSoundManager obj = (JWSoundManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JWSoundManager");
		System.Int64 arg0 = (System.Int64)LuaScriptMgr.GetNumber(L, 2);
		// The GameObject found for the id is pushed as the single result.
		UnityEngine.GameObject o = obj.getSoundObj(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeSoundObj(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		JWSoundManager obj = (JWSoundManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "JWSoundManager");
		System.Int64 arg0 = (System.Int64)LuaScriptMgr.GetNumber(L, 2);
		obj.removeSoundObj(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// Values that are not UnityEngine.Object become null through as, so two such values
		// compare equal; otherwise Unity's overloaded == decides.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
