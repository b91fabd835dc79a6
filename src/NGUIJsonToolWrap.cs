/*
 * Exposes NGUIJsonTool to Lua under that name with a parameterless New, GetClassType, and
 * LoadSpriteData, which forwards to the static NGUIJsonTool.LoadSpriteData.
 */
using System;
using LuaInterface;
using UnityEngine;

public class NGUIJsonToolWrap
{
	static Type classType = typeof(NGUIJsonTool);

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("LoadSpriteData", LoadSpriteData),
			new LuaMethod("New", _CreateNGUIJsonTool),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "NGUIJsonTool", typeof(NGUIJsonTool), regs, fields, typeof(object));
	}


	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateNGUIJsonTool(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Only NGUIJsonTool.New() with no arguments creates an object; any other count raises a
		// Lua error.
		if (count == 0)
		{
			NGUIJsonTool obj = new NGUIJsonTool();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		
		LuaDLL.luaL_error(L, "invalid arguments to method: NGUIJsonTool.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
		
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadSpriteData(IntPtr L)
	{
		// Called without self: slot 1 must hold a UIAtlas and slot 2 a TextAsset, both read as
		// Unity objects.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UIAtlas arg0 = (UIAtlas)LuaScriptMgr.GetUnityObject(L, 1, typeof(UIAtlas));
		TextAsset arg1 = (TextAsset)LuaScriptMgr.GetUnityObject(L, 2, typeof(TextAsset));
		NGUIJsonTool.LoadSpriteData(arg0, arg1);
		return 0;
	}
}
