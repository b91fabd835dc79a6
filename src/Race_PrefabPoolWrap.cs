/*
 * Exposes the Race.PrefabPool singleton to Lua. Scripts call GetInstance with dot syntax and no
 * arguments to get the pool. They then call the other methods on it with colon syntax. Each of
 * those methods reads the pool from slot 1 and, except Clear, a prefab name string from slot 2,
 * then pushes back the method's result if it has one. New always raises an error.
 */
using System;
using LuaInterface;

public class Race_PrefabPoolWrap
{
	private static System.Type classType = typeof(Race.PrefabPool);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetInstance", GetInstance),
			new LuaMethod("GetPrefab", GetPrefab),
			new LuaMethod("RemovePrefab", RemovePrefab),
			new LuaMethod("Clear", Clear),
			new LuaMethod("GetPrefabClone", GetPrefabClone),
			new LuaMethod("GetPrefabCloneNoChange", GetPrefabCloneNoChange),
			new LuaMethod("New", _CreateRace_PrefabPool),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		// Registered with Race.Singleton<Race.PrefabPool> as the base type and an empty field
		// table, so no data members are exposed to Lua.
		LuaScriptMgr.RegisterLib(L, "Race.PrefabPool", typeof(Race.PrefabPool), regs, fields, typeof(Race.Singleton<Race.PrefabPool>));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateRace_PrefabPool(IntPtr L)
	{
		// luaL_error raises a Lua error, so scripts cannot construct a pool through New.
		LuaDLL.luaL_error(L, "Race.PrefabPool class does not have a constructor function");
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
		// Zero arguments: GetInstance is static, so no self value is on the stack.
		LuaScriptMgr.CheckArgsCount(L, 0);
		Race.PrefabPool o = Race.PrefabPool.GetInstance();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPrefab(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Slot 1 must be the pool itself, as supplied by pool:GetPrefab(name).
		Race.PrefabPool obj = (Race.PrefabPool)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.PrefabPool");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.GameObject o = obj.GetPrefab(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemovePrefab(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.PrefabPool obj = (Race.PrefabPool)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.PrefabPool");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// The bool returned by RemovePrefab becomes one Lua boolean result.
		bool o = obj.RemovePrefab(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		// Clear takes only self, so the count is 1.
		LuaScriptMgr.CheckArgsCount(L, 1);
		Race.PrefabPool obj = (Race.PrefabPool)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.PrefabPool");
		obj.Clear();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPrefabClone(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.PrefabPool obj = (Race.PrefabPool)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.PrefabPool");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Same stack shape as GetPrefab: pool in slot 1, name in slot 2, one GameObject pushed
		// back.
		UnityEngine.GameObject o = obj.GetPrefabClone(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPrefabCloneNoChange(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Race.PrefabPool obj = (Race.PrefabPool)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Race.PrefabPool");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Same stack shape as GetPrefabClone. Any difference in behaviour comes from PrefabPool
		// itself.
		UnityEngine.GameObject o = obj.GetPrefabCloneNoChange(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Non-Unity values become null here, so two of them compare equal through
		// UnityEngine.Object's ==.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
