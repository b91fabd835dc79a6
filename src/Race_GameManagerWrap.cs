/*
 * Register hands Lua a table of C# callbacks under the name Race.GameManager. Each callback checks
 * how many values Lua passed, takes the manager from slot 1 as self, reads the rest, calls the
 * matching method and returns how many results it pushed. SetLoadSceneDelegate runs its four
 * arguments through GetSceneLoadDelegate, so each one may be a Lua function.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding for the Race.GameManager singleton: scene changes with their four callbacks, and
/// the restart. Race.Singleton&lt;Race.GameManager&gt; is registered as the base.
/// </summary>
public class Race_GameManagerWrap
{
	static Type classType = typeof(Race.GameManager);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetInstance", GetInstance),
			new LuaMethod("SetLoadSceneDelegate", SetLoadSceneDelegate),
			new LuaMethod("ResetSceneProgress", ResetSceneProgress),
			new LuaMethod("restartGame", restartGame),
			new LuaMethod("LoadSceneByName", LoadSceneByName),
			new LuaMethod("New", _CreateRace_GameManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		// No fields or properties are exposed to Lua, only the methods listed above.
		LuaScriptMgr.RegisterLib(L, "Race.GameManager", typeof(Race.GameManager), regs, fields, typeof(Race.Singleton<Race.GameManager>));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateRace_GameManager(IntPtr L)
	{
		// Scripts cannot construct a manager; this raises a Lua error, and they call GetInstance
		// instead.
		LuaDLL.luaL_error(L, "Race.GameManager class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInstance(IntPtr L)
	{
		// The count is zero because Lua calls this with a dot rather than a colon, so there is no
		// self.
		LuaScriptMgr.CheckArgsCount(L, 0);
		Race.GameManager o = Race.GameManager.GetInstance();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	// A Lua function, or a SceneLoadDelegate already in Lua, or nil.
	static Race.SceneLoadDelegate GetSceneLoadDelegate(IntPtr L, int pos)
	{
		if (LuaDLL.lua_type(L, pos) != LuaTypes.LUA_TFUNCTION)
		{
			return (Race.SceneLoadDelegate)LuaScriptMgr.GetNetObject(L, pos, typeof(Race.SceneLoadDelegate));
		}
		LuaFunction func = LuaScriptMgr.GetLuaFunction(L, pos);
		// Each call of the returned delegate pushes its one argument onto the function's own Lua
		// state and runs the function in protected mode; the closure keeps func for as long as the
		// delegate is held.
		return (param0) =>
		{
			int top = func.BeginPCall();
			IntPtr l = func.GetLuaState();
			LuaScriptMgr.Push(l, param0);
			func.PCall(top, 1);
			func.EndPCall(top);
		};
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLoadSceneDelegate(IntPtr L)
	{
		// There are five slots: the manager as self, then the four scene-load callbacks in the
		// order that SetLoadSceneDelegate takes them.
		LuaScriptMgr.CheckArgsCount(L, 5);
		Race.GameManager obj = (Race.GameManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameManager");
		Race.SceneLoadDelegate arg0 = GetSceneLoadDelegate(L, 2);
		Race.SceneLoadDelegate arg1 = GetSceneLoadDelegate(L, 3);
		Race.SceneLoadDelegate arg2 = GetSceneLoadDelegate(L, 4);
		Race.SceneLoadDelegate arg3 = GetSceneLoadDelegate(L, 5);
		obj.SetLoadSceneDelegate(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetSceneProgress(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Race.GameManager obj = (Race.GameManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameManager");
		obj.ResetSceneProgress();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int restartGame(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.GameManager obj = (Race.GameManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.restartGame(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadSceneByName(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.GameManager obj = (Race.GameManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.GameManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.LoadSceneByName(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object lhs = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object rhs = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Unity's overloaded equality is used here; an argument that is not a UnityEngine.Object
		// becomes null through the cast.
		bool o = lhs == rhs;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
