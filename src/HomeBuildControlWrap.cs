/// <summary>
/// Exposes HomeBuildControl to Lua scripts by registering a library table of callbacks under that
/// name, with MonoBehaviour as its base type. Register must run on a Lua state before scripts use
/// the type. It binds OnClick, New, GetClassType and __eq, plus an onClick field whose getter and
/// setter read and write the component's list of EventDelegate entries. Each callback reads its
/// arguments from Lua stack slots and returns how many values it pushed back.
/// </summary>
public class HomeBuildControlWrap
{
	public HomeBuildControlWrap()
	{
	}

	/// <summary>
	/// Cached Type that GetClassType pushes to Lua.
	/// </summary>
	private static System.Type classType = typeof(HomeBuildControl);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("OnClick", new LuaInterface.LuaCSFunction(OnClick)), 
			new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateHomeBuildControl)), 
			new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType)), 
			new LuaMethod("__eq", new LuaInterface.LuaCSFunction(Lua_Eq))
		};
		LuaField[] fields = new LuaField[]
		{
			new LuaField("onClick", new LuaInterface.LuaCSFunction(get_onClick), new LuaInterface.LuaCSFunction(set_onClick))
		};
		LuaScriptMgr.RegisterLib(L, "HomeBuildControl", typeof(HomeBuildControl), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateHomeBuildControl(System.IntPtr L)
	{
		// New only raises a Lua error, so scripts cannot construct this component.
		LuaInterface.LuaDLL.luaL_error(L, "HomeBuildControl class does not have a constructor function");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onClick(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeBuildControl obj = (HomeBuildControl)o;

		// A null target means slot 1 held no HomeBuildControl: a table gets an unknown-member
		// message, and anything else gets a nil-index message.
		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name onClick");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index onClick on a nil value");
			}
		}
        LuaScriptMgr.PushObject(L, obj.onClick);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onClick(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		HomeBuildControl obj = (HomeBuildControl)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name onClick");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index onClick on a nil value");
			}
		}
        // Slot 3 is read because a field assignment passes the object, the field name and then the
        // new value.
        obj.onClick = (System.Collections.Generic.List<EventDelegate>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<EventDelegate>));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnClick(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Reads slot 1 as the Unity object named HomeBuildControl once exactly one argument is
		// confirmed.
		HomeBuildControl obj = (HomeBuildControl)LuaScriptMgr.GetUnityObjectSelf(L, 1, "HomeBuildControl");
        obj.OnClick();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Uses UnityEngine.Object's overloaded equality; values that are not Unity objects become
		// null before the comparison.
		bool o = left == right;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
