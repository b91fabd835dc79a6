/*
 * Exposes the TeamPvp MonoBehaviour to Lua through LuaInterface. Register builds a table of
 * Lua-callable methods and a table of property accessors, then hands both to LuaScriptMgr under
 * the name "TeamPvp". Each wrapper reads its arguments from the Lua stack, with the instance at
 * index 1. It converts them to .NET types, calls the matching TeamPvp member, pushes any result
 * and returns how many values it pushed. Lua functions given as callbacks are wrapped in delegates
 * that call back into Lua later. Instances come from getInstance, because the exposed constructor
 * only raises an error.
 */
using System;
using LuaInterface;

public class TeamPvpWrap
{
	public static void Register(IntPtr L)
	{
		// Each entry maps the name Lua scripts use to a wrapper below. "New" is bound to a
		// function that always raises an error, and "__eq" supplies the Lua equality metamethod
		// for TeamPvp values.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("destory", destory),
			new LuaMethod("initPlayerStateChangeCallback", initPlayerStateChangeCallback),
			new LuaMethod("initPlayerFightInfoChangeCallback", initPlayerFightInfoChangeCallback),
			new LuaMethod("initFightStateChangeCallback", initFightStateChangeCallback),
			new LuaMethod("setPlayerState", setPlayerState),
			new LuaMethod("setPlayerFightInfoChange", setPlayerFightInfoChange),
			new LuaMethod("setFightState", setFightState),
			new LuaMethod("loadAllPlayers", loadAllPlayers),
			new LuaMethod("loadAllOnces", loadAllOnces),
			new LuaMethod("loadReport", loadReport),
			new LuaMethod("nextOnce", nextOnce),
			new LuaMethod("onceFire", onceFire),
			new LuaMethod("endFight", endFight),
			new LuaMethod("clear", clear),
			new LuaMethod("New", _CreateTeamPvp),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each field pairs a getter and a setter, so reading or assigning these names on a TeamPvp
		// value in Lua routes to the accessors below.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("leftCamera", get_leftCamera, set_leftCamera),
			new LuaField("leftNode", get_leftNode, set_leftNode),
			new LuaField("leftRender", get_leftRender, set_leftRender),
			new LuaField("rightCamera", get_rightCamera, set_rightCamera),
			new LuaField("rightNode", get_rightNode, set_rightNode),
			new LuaField("rightRender", get_rightRender, set_rightRender),
		};

		// TeamPvp is registered with UnityEngine.MonoBehaviour given as its base type.
		LuaScriptMgr.RegisterLib(L, "TeamPvp", typeof(TeamPvp), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateTeamPvp(IntPtr L)
	{
		// luaL_error raises a Lua error and does not return normally, so the return below only
		// satisfies the delegate signature.
		LuaDLL.luaL_error(L, "TeamPvp class does not have a constructor function");
		return 0;
	}

	static Type classType = typeof(TeamPvp);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the System.Type object itself, giving Lua one value, as the return count says.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_leftCamera(IntPtr L)
	{
		// On a field read the instance is at stack index 1. A value that is not a wrapped object
		// gives null here, and the cast of null succeeds, so the null check below catches it.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TeamPvp obj = (TeamPvp)o;

		// The error message depends on the Lua type: a table means the name is not a known member
		// of it, while anything else is reported as indexing nil. In both cases the raised error
		// leaves the function before the dereference below.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name leftCamera");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index leftCamera on a nil value");
			}
		}

		// One value, the field's current contents, is pushed, so the function returns 1.
		LuaScriptMgr.Push(L, obj.leftCamera);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_leftNode(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TeamPvp obj = (TeamPvp)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name leftNode");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index leftNode on a nil value");
			}
		}

		// Same pattern as the leftCamera getter: self at index 1, error on a missing instance,
		// push the field.
		LuaScriptMgr.Push(L, obj.leftNode);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_leftRender(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TeamPvp obj = (TeamPvp)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name leftRender");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index leftRender on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.leftRender);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rightCamera(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TeamPvp obj = (TeamPvp)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rightCamera");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rightCamera on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.rightCamera);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rightNode(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TeamPvp obj = (TeamPvp)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rightNode");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rightNode on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.rightNode);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rightRender(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TeamPvp obj = (TeamPvp)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rightRender");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rightRender on a nil value");
			}
		}

		// Pushes the renderer reference for the right side and reports one result.
		LuaScriptMgr.Push(L, obj.rightRender);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_leftCamera(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TeamPvp obj = (TeamPvp)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name leftCamera");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index leftCamera on a nil value");
			}
		}

		// The new value is read from stack index 3 and fetched as a Unity object of the field's
		// declared type; index 2 is not read. Nothing is pushed, so 0 is returned.
		obj.leftCamera = (UnityEngine.Camera)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Camera));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_leftNode(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TeamPvp obj = (TeamPvp)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name leftNode");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index leftNode on a nil value");
			}
		}

		// Same as the camera setter, but the value must convert to a Transform.
		obj.leftNode = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_leftRender(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TeamPvp obj = (TeamPvp)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name leftRender");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index leftRender on a nil value");
			}
		}

		// The assigned value is fetched as a Renderer from stack index 3.
		obj.leftRender = (UnityEngine.Renderer)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Renderer));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rightCamera(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TeamPvp obj = (TeamPvp)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rightCamera");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rightCamera on a nil value");
			}
		}

		obj.rightCamera = (UnityEngine.Camera)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Camera));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rightNode(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TeamPvp obj = (TeamPvp)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rightNode");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rightNode on a nil value");
			}
		}

		obj.rightNode = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rightRender(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		TeamPvp obj = (TeamPvp)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rightRender");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rightRender on a nil value");
			}
		}

		// Right-side counterpart of the leftRender setter; the value again comes from index 3.
		obj.rightRender = (UnityEngine.Renderer)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Renderer));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		// A static call with no self, so exactly zero arguments are required.
		LuaScriptMgr.CheckArgsCount(L, 0);
		TeamPvp arg0 = TeamPvp.getInstance();
		LuaScriptMgr.Push(L, arg0);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int destory(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Static call; pushes nothing and returns 0.
		TeamPvp.destory();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int initPlayerStateChangeCallback(IntPtr L)
	{
		// Two arguments are required: the instance and the callback.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Checks that index 1 holds a TeamPvp; the name string is used in the error raised
		// otherwise.
		TeamPvp obj = (TeamPvp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TeamPvp");
		TeamPvp.onPlayerStateChange arg0 = null;
		LuaTypes funcType = LuaDLL.lua_type(L, 2);

		// Anything other than a Lua function is taken as an existing .NET delegate of the callback
		// type through GetNetObject.
		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 arg0 = (TeamPvp.onPlayerStateChange)LuaScriptMgr.GetNetObject(L, 2, typeof(TeamPvp.onPlayerStateChange));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// The closure captures L and func, so it runs later, whenever TeamPvp invokes the
			// delegate. BeginPCall records the stack top, then both parameters are pushed and
			// PCall is told 2 arguments. EndPCall then restores the stack to the recorded top.
			arg0 = (param0, param1) => {
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.Push(L, param1);
				func.PCall(top, 2);
				func.EndPCall(top);
			};
		}

		obj.initPlayerStateChangeCallback(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int initPlayerFightInfoChangeCallback(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		TeamPvp obj = (TeamPvp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TeamPvp");
		TeamPvp.onPlayerFightInfoChange arg0 = null;
		LuaTypes funcType = LuaDLL.lua_type(L, 2);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 arg0 = (TeamPvp.onPlayerFightInfoChange)LuaScriptMgr.GetNetObject(L, 2, typeof(TeamPvp.onPlayerFightInfoChange));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// Four delegate parameters are pushed in order and PCall receives 4, so the Lua
			// function sees them as its first four arguments.
			arg0 = (param0, param1, param2, param3) => {
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.Push(L, param1);
				LuaScriptMgr.Push(L, param2);
				LuaScriptMgr.Push(L, param3);
				func.PCall(top, 4);
				func.EndPCall(top);
			};
		}

		obj.initPlayerFightInfoChangeCallback(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int initFightStateChangeCallback(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		TeamPvp obj = (TeamPvp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TeamPvp");
		TeamPvp.onFightStateChange arg0 = null;
		LuaTypes funcType = LuaDLL.lua_type(L, 2);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 arg0 = (TeamPvp.onFightStateChange)LuaScriptMgr.GetNetObject(L, 2, typeof(TeamPvp.onFightStateChange));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// One-parameter version of the same bridge: push the value, call with a count of 1,
			// restore the stack.
			arg0 = (param0) => {
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		obj.initFightStateChangeCallback(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setPlayerState(IntPtr L)
	{
		// Three arguments: the instance plus two numbers.
		LuaScriptMgr.CheckArgsCount(L, 3);
		TeamPvp obj = (TeamPvp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TeamPvp");
		// Lua numbers arrive as double and the cast to int truncates toward zero, so 2.9 becomes 2
		// and -1.5 becomes -1.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.setPlayerState(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setPlayerFightInfoChange(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 5);
		TeamPvp obj = (TeamPvp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TeamPvp");
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		// The fifth argument is cast to long instead of int, so values above int range keep their
		// integer part, though doubles hold integers exactly only up to 2^53.
		long arg3 = (long)LuaScriptMgr.GetNumber(L, 5);
		obj.setPlayerFightInfoChange(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setFightState(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		TeamPvp obj = (TeamPvp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TeamPvp");
		// The single number after the instance is truncated to int as in setPlayerState.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.setFightState(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int loadAllPlayers(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		TeamPvp obj = (TeamPvp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TeamPvp");
		// The second argument is read as a string and passed unchanged to loadAllPlayers.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.loadAllPlayers(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int loadAllOnces(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		TeamPvp obj = (TeamPvp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TeamPvp");
		// Same shape as loadAllPlayers: the instance plus one string.
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.loadAllOnces(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int loadReport(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		TeamPvp obj = (TeamPvp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TeamPvp");
		// The report must already exist as a .NET TeamFightReport object on the Lua side; it is
		// fetched with GetNetObject, not built from a Lua table.
		TeamFightReport arg0 = (TeamFightReport)LuaScriptMgr.GetNetObject(L, 2, typeof(TeamFightReport));
		obj.loadReport(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int nextOnce(IntPtr L)
	{
		// Instance methods with no parameters still need one stack argument, the instance itself.
		LuaScriptMgr.CheckArgsCount(L, 1);
		TeamPvp obj = (TeamPvp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TeamPvp");
		obj.nextOnce();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onceFire(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		TeamPvp obj = (TeamPvp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TeamPvp");
		// No arguments beyond self and no return values.
		obj.onceFire();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int endFight(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		TeamPvp obj = (TeamPvp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TeamPvp");
		obj.endFight();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clear(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		TeamPvp obj = (TeamPvp)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TeamPvp");
		// Forwards to the instance with no further arguments and pushes nothing.
		obj.clear();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The "as" casts yield null for values that are not UnityEngine.Object, so two such values
		// compare equal. The == below is UnityEngine.Object's overloaded equality, under which a
		// destroyed object also equals null.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		// The boolean result is pushed as the single return value of the metamethod.
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
