/*
 * Exposes CityFightMapMove to Lua: Register builds a table of static callbacks and passes it to
 * LuaScriptMgr.RegisterLib under the name "CityFightMapMove", with MonoBehaviour as the base type.
 * Each instance callback checks the Lua argument count, takes the object in stack slot 1 as self,
 * and reads any vector argument from slot 2. It then calls the matching CityFightMapMove method
 * and returns the number of values it pushed. Lua cannot construct the type, because New only
 * raises an error.
 */
using System;
using LuaInterface;

public class CityFightMapMoveWrap
{
	public static void Register(IntPtr L)
	{
		// Each entry maps a Lua-visible name to a static callback, and "__eq" hooks Lua's ==
		// operator for these objects.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("OnDragStart", OnDragStart),
			new LuaMethod("OnDrag", OnDrag),
			new LuaMethod("OnDragOver", OnDragOver),
			new LuaMethod("OnDragOut", OnDragOut),
			new LuaMethod("OnDragEnd", OnDragEnd),
			new LuaMethod("dealMove", dealMove),
			new LuaMethod("moveImmediately", moveImmediately),
			new LuaMethod("dealMoveTo", dealMoveTo),
			new LuaMethod("New", _CreateCityFightMapMove),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// No fields or properties are exposed, so this array is empty.
		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "CityFightMapMove", typeof(CityFightMapMove), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCityFightMapMove(IntPtr L)
	{
		// Instances must come from the Unity side, because calling New from Lua reports an error
		// here.
		LuaDLL.luaL_error(L, "CityFightMapMove class does not have a constructor function");
		return 0;
	}

	/// <summary>
	/// Cached Type that GetClassType pushes back to Lua.
	/// </summary>
	static Type classType = typeof(CityFightMapMove);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDragStart(IntPtr L)
	{
		// The count includes self, so 1 means the method takes no further arguments.
		LuaScriptMgr.CheckArgsCount(L, 1);
		CityFightMapMove obj = (CityFightMapMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CityFightMapMove");
		obj.OnDragStart();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDrag(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CityFightMapMove obj = (CityFightMapMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CityFightMapMove");
		UnityEngine.Vector2 arg0 = LuaScriptMgr.GetVector2(L, 2);
		obj.OnDrag(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDragOver(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CityFightMapMove obj = (CityFightMapMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CityFightMapMove");
		obj.OnDragOver();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDragOut(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CityFightMapMove obj = (CityFightMapMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CityFightMapMove");
		obj.OnDragOut();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnDragEnd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CityFightMapMove obj = (CityFightMapMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CityFightMapMove");
		obj.OnDragEnd();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int dealMove(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CityFightMapMove obj = (CityFightMapMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CityFightMapMove");
		UnityEngine.Vector2 arg0 = LuaScriptMgr.GetVector2(L, 2);
		obj.dealMove(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int moveImmediately(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CityFightMapMove obj = (CityFightMapMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CityFightMapMove");
		UnityEngine.Vector2 arg0 = LuaScriptMgr.GetVector2(L, 2);
		obj.moveImmediately(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int dealMoveTo(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CityFightMapMove obj = (CityFightMapMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CityFightMapMove");
		// Unlike dealMove and moveImmediately, which read a Vector2, this callback reads a
		// Vector3.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.dealMoveTo(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Because of the as casts, an argument that is not a UnityEngine.Object becomes null, and
		// the comparison below uses Unity's overloaded ==, so two such arguments compare as true.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
