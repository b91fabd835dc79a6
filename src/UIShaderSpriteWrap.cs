/*
 * Exposes UIShaderSprite to Lua: Register collects the callbacks and one field, then passes them
 * to LuaScriptMgr.RegisterLib with UISprite named as the base type. Each callback reads the sprite
 * from stack index 1, calls the matching member and returns how many values it pushed. Calling New
 * from Lua raises an error instead of creating an object.
 */
using System;
using LuaInterface;

public class UIShaderSpriteWrap {
	private static Type classType = typeof(UIShaderSprite);

	public static void Register(IntPtr L) {
		LuaMethod[] regs = new LuaMethod[] {
			new LuaMethod("setShader", setShader),
			new LuaMethod("ShowShaderSprite", ShowShaderSprite),
			new LuaMethod("ShowNormal", ShowNormal),
			new LuaMethod("ShowGray", ShowGray),
			new LuaMethod("New", _CreateUIShaderSprite),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// The setter is null, so Lua can read material but not assign it.
		LuaField[] fields = new LuaField[] {
			new LuaField("material", get_material, null),
		};

		LuaScriptMgr.RegisterLib(L, "UIShaderSprite", typeof(UIShaderSprite), regs, fields, typeof(UISprite));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUIShaderSprite(IntPtr L) {
		// luaL_error raises a Lua error, so New never yields an object.
		LuaDLL.luaL_error(L, "UIShaderSprite class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L) {
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_material(IntPtr L) {
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		UIShaderSprite obj = (UIShaderSprite)o;

		// A table receiver is reported as an unknown member, any other non-object as indexing nil;
		// luaL_error does not return, so the push below runs only with a real object.
		if (obj == null) {
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE) {
				LuaDLL.luaL_error(L, "unknown member name material");
			} else {
				LuaDLL.luaL_error(L, "attempt to index material on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.material);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setShader(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		UIShaderSprite obj = (UIShaderSprite)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIShaderSprite");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.setShader(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowShaderSprite(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		UIShaderSprite obj = (UIShaderSprite)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIShaderSprite");
		obj.ShowShaderSprite();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowNormal(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		UIShaderSprite obj = (UIShaderSprite)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIShaderSprite");
		obj.ShowNormal();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowGray(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 1);
		UIShaderSprite obj = (UIShaderSprite)LuaScriptMgr.GetUnityObjectSelf(L, 1, "UIShaderSprite");
		obj.ShowGray();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L) {
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object lhs = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object rhs = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Unity's equality applies here; a value that is not a UnityEngine.Object becomes null, so
		// two such values compare true.
		bool o = lhs == rhs;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
