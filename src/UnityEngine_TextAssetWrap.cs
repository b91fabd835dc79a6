/*
 * get_text is the only callback. Register attaches it as the getter of field text, with a null
 * setter, and gives UnityEngine.Object as the base type.
 */
using System;
using UnityEngine;
using LuaInterface;

/// <summary>
/// Binds TextAsset for Lua: its text, read-only.
/// </summary>
public class UnityEngine_TextAssetWrap
{
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("text", get_text, null),
		};

		LuaScriptMgr.RegisterLib(L, "UnityEngine.TextAsset", typeof(TextAsset), regs, fields, typeof(UnityEngine.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_text(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TextAsset obj = (TextAsset)o;

		// A first argument that is not a pushed object gives null. If it is a table, the error is
		// a missing member; otherwise it is indexing nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				return LuaDLL.luaL_error(L, "unknown member name text");
			}
			else
			{
				return LuaDLL.luaL_error(L, "attempt to index text on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.text);
		return 1;
	}
}
