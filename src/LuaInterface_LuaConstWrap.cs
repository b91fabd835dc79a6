/// <summary>
/// Exposes LuaInterface.LuaConst to Lua as read-only configuration values, registered with object
/// as the base type. Eight getters push fixed literals without reading LuaConst. LuaBasePath and
/// LuaWrapPath push the current static values from LuaConst. Every field has a null setter, so
/// scripts can read the values but not assign them. New builds a LuaConst only when it is called
/// with no arguments.
/// </summary>
public class LuaInterface_LuaConstWrap
{
	public LuaInterface_LuaConstWrap()
	{
	}

	private static System.Type classType = typeof(LuaInterface.LuaConst);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("New", _CreateLuaInterface_LuaConst),
			new LuaMethod("GetClassType", GetClassType),

		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("isLuaUI", get_isLuaUI, null),
			new LuaField("AutoWrapMode", get_AutoWrapMode, null),
			new LuaField("UsePbc", get_UsePbc, null),
			new LuaField("UseLpeg", get_UseLpeg, null),
			new LuaField("UsePbLua", get_UsePbLua, null),
			new LuaField("UseCJson", get_UseCJson, null),
			new LuaField("UseSproto", get_UseSproto, null),
			new LuaField("LuaEncode", get_LuaEncode, null),
			new LuaField("LuaBasePath", get_LuaBasePath, null),
			new LuaField("LuaWrapPath", get_LuaWrapPath, null),
		};

		LuaScriptMgr.RegisterLib(L, "LuaInterface.LuaConst", typeof(LuaInterface.LuaConst), regs, fields, typeof(object));
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateLuaInterface_LuaConst(System.IntPtr L)
	{
		// lua_gettop gives the number of arguments passed. Only the zero-argument form is
		// accepted, so New(x) raises an error.
		int count = LuaInterface.LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			LuaInterface.LuaConst obj = new LuaInterface.LuaConst();
			// The new instance goes back to the script as the single return value.
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: LuaInterface.LuaConst.New");
		}

		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isLuaUI(System.IntPtr L)
	{
		// The literal true is pushed, not a value read from LuaConst, so scripts always see
		// isLuaUI as true.
		LuaScriptMgr.Push(L, true);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_AutoWrapMode(System.IntPtr L)
	{
		// AutoWrapMode is likewise a fixed true as seen from Lua.
		LuaScriptMgr.Push(L, true);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_UsePbc(System.IntPtr L)
	{
		// This getter and the other Use and LuaEncode getters push a literal false. Changing what
		// Lua sees for these flags means editing these callbacks, not LuaConst.
		LuaScriptMgr.Push(L, false);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_UseLpeg(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, false);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_UsePbLua(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, false);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_UseCJson(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, false);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_UseSproto(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, false);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_LuaEncode(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, false);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_LuaBasePath(System.IntPtr L)
	{
		// The static path is read on each access, so a change to LuaConst.LuaBasePath on the C#
		// side shows up in the next Lua read.
		LuaScriptMgr.Push(L, LuaInterface.LuaConst.LuaBasePath);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_LuaWrapPath(System.IntPtr L)
	{
		// LuaWrapPath is read live from LuaConst in the same way.
		LuaScriptMgr.Push(L, LuaInterface.LuaConst.LuaWrapPath);
		return 1;
	}
}
