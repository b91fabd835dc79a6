/*
 * Exposes Race.Utilities to Lua. It offers static helpers that map string names to GameObject,
 * Texture2D and TextAsset values, change layer and sort settings on a GameObject, and clear a
 * cache. Because these helpers are static, Lua calls them with dot syntax, and their arguments
 * start at slot 1 rather than after a self value. Two static dictionary fields are read and
 * replaced through getter/setter pairs. New builds an instance only when given no arguments.
 */
using System;
using LuaInterface;

public class Race_UtilitiesWrap
{
	/// <summary>
	/// Type value handed back to Lua by GetClassType.
	/// </summary>
	private static System.Type classType = typeof(Race.Utilities);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetPrefab", GetPrefab),
			new LuaMethod("SetLayer", SetLayer),
			new LuaMethod("setLayerWithName", setLayerWithName),
			new LuaMethod("setSortLayer", setSortLayer),
			new LuaMethod("setSortOrder", setSortOrder),
			new LuaMethod("GetTexture", GetTexture),
			new LuaMethod("GetTextureByType", GetTextureByType),
			new LuaMethod("GetTextureByTypeAndAct", GetTextureByTypeAndAct),
			new LuaMethod("clearCache", clearCache),
			new LuaMethod("GetTextAsset", GetTextAsset),
			new LuaMethod("New", _CreateRace_Utilities),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("textureCash", get_textureCash, set_textureCash),
			new LuaField("textAssetCash", get_textAssetCash, set_textAssetCash),
		};

		// typeof(object) is passed as the base type, unlike the component and pool bindings.
		LuaScriptMgr.RegisterLib(L, "Race.Utilities", typeof(Race.Utilities), regs, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateRace_Utilities(IntPtr L)
	{
		// lua_gettop gives the number of arguments. Race.Utilities.New() creates and pushes an
		// instance, while New(1) raises "invalid arguments".
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			Race.Utilities obj = new Race.Utilities();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error, so the return 0 below is not reached in normal Lua
			// error handling.
			LuaDLL.luaL_error(L, "invalid arguments to method: Race.Utilities.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
	    LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_textureCash(IntPtr L)
	{
		// The field is static, so no object is read from the stack before pushing it.
		LuaScriptMgr.PushObject(L, Race.Utilities.textureCash);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_textAssetCash(IntPtr L)
	{
		LuaScriptMgr.PushObject(L, Race.Utilities.textAssetCash);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_textureCash(IntPtr L)
	{
		// The new value comes from slot 3, as in the other setters. The whole dictionary is
		// replaced, so entries held in the previous one are no longer reachable through this
		// field.
		Race.Utilities.textureCash = (System.Collections.Generic.Dictionary<string, UnityEngine.Texture2D>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<string, UnityEngine.Texture2D>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_textAssetCash(IntPtr L)
	{
		// Same replacement rule as set_textureCash, applied to the text-asset dictionary.
		Race.Utilities.textAssetCash = (System.Collections.Generic.Dictionary<string, UnityEngine.TextAsset>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<string, UnityEngine.TextAsset>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPrefab(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The name is in slot 1 because there is no self argument.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.GameObject o = Race.Utilities.GetPrefab(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLayer(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		// Three arguments: GameObject, a layer number truncated toward zero (4.9 gives 4), and a
		// boolean.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		bool arg2 = LuaScriptMgr.GetBoolean(L, 3);
		Race.Utilities.SetLayer(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setLayerWithName(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		// Same shape as SetLayer, but the layer is given by name as a string.
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		bool arg2 = LuaScriptMgr.GetBoolean(L, 3);
		Race.Utilities.setLayerWithName(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setSortLayer(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		// Two arguments: the GameObject and the sort-layer name.
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		Race.Utilities.setSortLayer(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setSortOrder(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		// The order value is a Lua number truncated to int, so -1.5 gives -1.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		Race.Utilities.setSortOrder(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTexture(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.Texture2D o = Race.Utilities.GetTexture(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTextureByType(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The two strings are passed in stack order, slot 1 first.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.Texture2D o = Race.Utilities.GetTextureByType(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTextureByTypeAndAct(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		// Three strings, passed in stack order from slot 1 to slot 3.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		string arg2 = LuaScriptMgr.GetLuaString(L, 3);
		UnityEngine.Texture2D o = Race.Utilities.GetTextureByTypeAndAct(arg0, arg1, arg2);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearCache(IntPtr L)
	{
		// No arguments; nothing is pushed back.
		LuaScriptMgr.CheckArgsCount(L, 0);
		Race.Utilities.clearCache();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTextAsset(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// One string in, one TextAsset pushed back as the single result.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.TextAsset o = Race.Utilities.GetTextAsset(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
