using System;
using UnityEngine;
using LuaInterface;

/// <summary>
/// Binds what the game's Lua uses of GameObject: Find, and GetComponent by class name, so that
/// scripts reach the components on scene objects and on prefab clones.
/// </summary>
public class UnityEngine_GameObjectWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Find", Find),
			new LuaMethod("GetComponent", GetComponent),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "UnityEngine.GameObject", typeof(GameObject), regs, fields, typeof(UnityEngine.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Find(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		GameObject o = GameObject.Find(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetComponent(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameObject obj = (GameObject)LuaScriptMgr.GetUnityObjectSelf(L, 1, "GameObject");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		Component o = obj.GetComponent(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
