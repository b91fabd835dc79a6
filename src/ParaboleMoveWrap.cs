/*
 * Exposes ParaboleMove to Lua with the same registration scheme: setParam, a blocked New,
 * GetClassType and __eq as methods, plus one boolean field, _isEmptyObj, registered with
 * BaseMoveLogic as the base type. Most of the work is in setParam. It reads ten arguments after
 * self from the Lua stack, turns a Lua function argument into a BaseMoveLogic.CallBack delegate,
 * and forwards everything to ParaboleMove.setParam.
 */
using LuaInterface;

public class ParaboleMoveWrap
{
	static System.Type classType = typeof(ParaboleMove);

	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("setParam", setParam),
			new LuaMethod("New", _CreateParaboleMove),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq)
		};

		LuaField[] fields = new LuaField[]
		{
			new LuaField("_isEmptyObj", get__isEmptyObj, set__isEmptyObj)
		};

		LuaScriptMgr.RegisterLib(L, "ParaboleMove", typeof(ParaboleMove), regs, fields, typeof(BaseMoveLogic));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateParaboleMove(System.IntPtr L)
	{
		LuaDLL.luaL_error(L, "ParaboleMove class does not have a constructor function");
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get__isEmptyObj(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);

		ParaboleMove obj = (ParaboleMove)o;

		// A missing instance raises an error that names _isEmptyObj. The text depends on whether
		// index 1 is a table or some other value.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name _isEmptyObj");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index _isEmptyObj on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj._isEmptyObj);
		return 1;
	}
	

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set__isEmptyObj(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);

		ParaboleMove obj = (ParaboleMove)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name _isEmptyObj");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index _isEmptyObj on a nil value");
			}
		}

		// The new value is read from index 3, after self and the key.
		obj._isEmptyObj = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setParam(System.IntPtr L)
	{
		// Eleven stack slots are needed: self at index 1, then ten arguments in the order
		// ParaboleMove.setParam takes them.
		LuaScriptMgr.CheckArgsCount(L, 11);
		ParaboleMove obj = (ParaboleMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "ParaboleMove");
		Unit arg0 = (Unit)LuaScriptMgr.GetUnityObject(L, 2, typeof(Unit));
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 3);
		BaseMoveLogic.CallBack arg2 = null;
		// The callback slot accepts either a Lua function, which is wrapped below, or any other
		// value, which is converted as an existing .NET CallBack delegate.
		LuaTypes funcType3 = LuaDLL.lua_type(L, 4);

		if (funcType3 != LuaTypes.LUA_TFUNCTION)
		{
			 arg2 = (BaseMoveLogic.CallBack)LuaScriptMgr.GetNetObject(L, 4, typeof(BaseMoveLogic.CallBack));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
			// The wrapper captures func and the state pointer L. Each call pushes its argument
			// cast to UnityEngine.Object and runs the Lua function in protected mode with that one
			// argument, between BeginPCall and EndPCall.
			arg2 = (param0) => {
				int errfunc = func.BeginPCall();
				LuaScriptMgr.Push(L, (UnityEngine.Object)param0);
				func.PCall(errfunc, 1);
				func.EndPCall(errfunc);
			};
		}

		// The float arguments are narrowed from Lua doubles.
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
		UnityEngine.Vector3 arg4 = LuaScriptMgr.GetVector3(L, 6);
		float arg5 = (float)LuaScriptMgr.GetNumber(L, 7);
		float arg6 = (float)LuaScriptMgr.GetNumber(L, 8);
		// Stack slots 9 to 11 hold the three boolean flags, read in order.
		bool arg7 = LuaScriptMgr.GetBoolean(L, 9);
		bool arg8 = LuaScriptMgr.GetBoolean(L, 10);
		bool arg9 = LuaScriptMgr.GetBoolean(L, 11);
		obj.setParam(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
		return 0;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		// The == on UnityEngine.Object compares identity and treats a destroyed object as equal to
		// null.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        bool o = obj1 == obj2;
        LuaScriptMgr.Push(L, o);
        return 1;
	}
}
