/// <summary>
/// Exposes LineMove to Lua. Register builds a method table and a field table of static callbacks
/// and passes them to LuaScriptMgr.RegisterLib, with BaseMoveLogic as the base type. Each callback
/// reads its arguments from the Lua stack L, works on the LineMove at slot 1, pushes any result and
/// returns how many values it pushed. Scripts cannot create a LineMove through New, so they
/// configure existing instances through setParam or the isAutoRemove and _hitIndex fields.
/// </summary>
public class LineMoveWrap
{
	public LineMoveWrap()
	{
	}

	/// <summary>
	/// Cached Type that GetClassType pushes to Lua.
	/// </summary>
	private static System.Type classType = typeof(LineMove);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("setParam", setParam),
			new LuaMethod("New", _CreateLineMove),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a getter with a setter. _direction has a null setter, so Lua can read
		// it but not assign it.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("isAutoRemove", get_isAutoRemove, set_isAutoRemove),
			new LuaField("_hitIndex", get__hitIndex, set__hitIndex),
			new LuaField("_direction", get__direction, null),
		};

		LuaScriptMgr.RegisterLib(L, "LineMove", typeof(LineMove), regs, fields, typeof(BaseMoveLogic));
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateLineMove(System.IntPtr L)
	{
		// New always raises a Lua error, so a LineMove can never be built from a script.
		LuaInterface.LuaDLL.luaL_error(L, "LineMove class does not have a constructor function");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isAutoRemove(System.IntPtr L)
	{
		// Slot 1 holds the object being indexed. If no LineMove is found there, obj is null.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LineMove obj = (LineMove)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			// A table in slot 1 means a Lua-side object without this member, and anything else
			// means indexing nil. luaL_error does not return, so the push below runs only for a
			// real object.
			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name isAutoRemove");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index isAutoRemove on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.isAutoRemove);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__hitIndex(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LineMove obj = (LineMove)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name _hitIndex");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index _hitIndex on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj._hitIndex);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get__direction(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LineMove obj = (LineMove)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name _direction");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index _direction on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj._direction);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_isAutoRemove(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LineMove obj = (LineMove)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name isAutoRemove");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index isAutoRemove on a nil value");
			}
		}

		// The assigned value sits at stack slot 3.
		obj.isAutoRemove = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set__hitIndex(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		LineMove obj = (LineMove)o;

		if (obj == null)
		{
			LuaInterface.LuaTypes types = LuaInterface.LuaDLL.lua_type(L, 1);

			if (types == LuaInterface.LuaTypes.LUA_TTABLE)
			{
				LuaInterface.LuaDLL.luaL_error(L, "unknown member name _hitIndex");
			}
			else
			{
				LuaInterface.LuaDLL.luaL_error(L, "attempt to index _hitIndex on a nil value");
			}
		}

		// Lua numbers arrive as doubles, and the int cast truncates toward zero, so assigning 2.7
		// stores 2 and -2.7 stores -2.
		obj._hitIndex = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int setParam(System.IntPtr L)
	{
		// Exactly eight stack values are required: the LineMove itself and the seven setParam
		// arguments.
		LuaScriptMgr.CheckArgsCount(L, 8);
		LineMove obj = (LineMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "LineMove");
		Unit arg0 = (Unit)LuaScriptMgr.GetUnityObject(L, 2, typeof(Unit));
		BaseMoveLogic.CallBack arg1 = null;
		LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 3);

		// A value in slot 3 that is not a Lua function is taken as an existing .NET CallBack
		// delegate.
		if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
		{
			 arg1 = (BaseMoveLogic.CallBack)LuaScriptMgr.GetNetObject(L, 3, typeof(BaseMoveLogic.CallBack));
		}
		else
		{
			LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			// A Lua function is wrapped in a delegate. When LineMove invokes it, the delegate
			// pushes the single argument, runs the function in protected mode with one argument,
			// and ends the call at the saved stack top.
			arg1 = (param0) => 
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		// Slots 4 to 8 map in order to the remaining setParam parameters. The two numbers are
		// narrowed from double to float.
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
		UnityEngine.Vector3 arg4 = LuaScriptMgr.GetVector3(L, 6);
		bool arg5 = LuaScriptMgr.GetBoolean(L, 7);
		bool arg6 = LuaScriptMgr.GetBoolean(L, 8);
		obj.setParam(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Both operands are taken as UnityEngine.Object, so Unity's overloaded == decides
		// equality. A value that is not a Unity object becomes null through the as cast.
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
