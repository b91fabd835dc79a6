/*
 * Exposes Renvonor.TankSceneCameraMove, a MonoBehaviour, to Lua under that global name. Register
 * installs the camera methods, a read-write tankNode field, an __eq entry and a type query. Each
 * method callback fetches the component from slot 1, converts the remaining stack values and
 * forwards them; of the registered callbacks, only the two angle getters, GetClassType, __eq and
 * the tankNode getter push a result. New only raises an error, so scripts cannot create the
 * component through this table. dealChangLookAtTrans is the one callback that calls back into Lua,
 * by wrapping a Lua function in a C# delegate.
 */
using System;
using Renvonor;
using LuaInterface;

public class Renvonor_TankSceneCameraMoveWrap
{
	public Renvonor_TankSceneCameraMoveWrap()
	{
	}

	/// <summary>
	/// Pushed unchanged by GetClassType on every call.
	/// </summary>
	private static Type classType = typeof(Renvonor.TankSceneCameraMove);

	public static void Register(IntPtr L)
	{
		// The __eq entry binds Lua_Eq under Lua's equality metamethod name, next to the ordinary
		// methods.
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("dealDragStart", dealDragStart),
			new LuaMethod("dealDrag", dealDrag),
			new LuaMethod("setCameraPos", setCameraPos),
			new LuaMethod("dealDragEnd", dealDragEnd),
			new LuaMethod("moveToPos", moveToPos),
			new LuaMethod("moveToNormalPos", moveToNormalPos),
			new LuaMethod("moveToLookAt", moveToLookAt),
			new LuaMethod("moveToNormalLookAt", moveToNormalLookAt),
			new LuaMethod("dealChangLookAtTrans", dealChangLookAtTrans),
			new LuaMethod("getCurJiaoH", getCurJiaoH),
			new LuaMethod("getCurJiaoZ", getCurJiaoZ),
			new LuaMethod("New", _CreateRenvonor_TankSceneCameraMove),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// tankNode has both a getter and a setter, so Lua can read it and assign it.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("tankNode", get_tankNode, set_tankNode),
		};

		LuaScriptMgr.RegisterLib(L, "Renvonor.TankSceneCameraMove", typeof(Renvonor.TankSceneCameraMove), methods, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreateRenvonor_TankSceneCameraMove(IntPtr L)
	{
		// Every call to New fails, whatever its arguments, so Lua never constructs this component
		// here.
		LuaDLL.luaL_error(L, "Renvonor.TankSceneCameraMove class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_tankNode(IntPtr L)
	{
		// Uses the same lookup and error split as the other field accessors: a table in slot 1
		// gives the unknown-member message, and any other value gives the nil-index message.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Renvonor.TankSceneCameraMove obj = (Renvonor.TankSceneCameraMove)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name tankNode");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index tankNode on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.tankNode);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_tankNode(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		Renvonor.TankSceneCameraMove obj = (Renvonor.TankSceneCameraMove)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name tankNode");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index tankNode on a nil value");
			}
		}

		// The new value is read from slot 3, not slot 2, and the result of GetUnityObject is cast
		// to Transform before it is stored.
		obj.tankNode = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int dealDragStart(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The component is resolved through GetUnityObjectSelf, unlike the writer binding, which
		// uses GetNetObjectSelf.
		Renvonor.TankSceneCameraMove obj = (Renvonor.TankSceneCameraMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Renvonor.TankSceneCameraMove");
		obj.dealDragStart();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int dealDrag(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.TankSceneCameraMove obj = (Renvonor.TankSceneCameraMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Renvonor.TankSceneCameraMove");
		// Slot 2 is converted to a UnityEngine.Vector2 before dealDrag receives it.
		UnityEngine.Vector2 arg0 = LuaScriptMgr.GetVector2(L, 2);
		obj.dealDrag(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setCameraPos(IntPtr L)
	{
		// Exactly three stack values are expected: the component and two numbers, each narrowed to
		// float. moveToPos reads its arguments the same way.
		LuaScriptMgr.CheckArgsCount(L, 3);
		Renvonor.TankSceneCameraMove obj = (Renvonor.TankSceneCameraMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Renvonor.TankSceneCameraMove");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		obj.setCameraPos(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int dealDragEnd(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.TankSceneCameraMove obj = (Renvonor.TankSceneCameraMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Renvonor.TankSceneCameraMove");
		obj.dealDragEnd();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int moveToPos(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		Renvonor.TankSceneCameraMove obj = (Renvonor.TankSceneCameraMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Renvonor.TankSceneCameraMove");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		obj.moveToPos(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int moveToNormalPos(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.TankSceneCameraMove obj = (Renvonor.TankSceneCameraMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Renvonor.TankSceneCameraMove");
		obj.moveToNormalPos();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int moveToLookAt(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Renvonor.TankSceneCameraMove obj = (Renvonor.TankSceneCameraMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Renvonor.TankSceneCameraMove");
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.moveToLookAt(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int moveToNormalLookAt(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.TankSceneCameraMove obj = (Renvonor.TankSceneCameraMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Renvonor.TankSceneCameraMove");
		obj.moveToNormalLookAt();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int dealChangLookAtTrans(IntPtr L)
	{
		// Seven stack values are expected: the component, a Transform in slot 2, four numbers in
		// slots 3 to 6 narrowed to float, and a callback in slot 7.
		LuaScriptMgr.CheckArgsCount(L, 7);
		Renvonor.TankSceneCameraMove obj = (Renvonor.TankSceneCameraMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Renvonor.TankSceneCameraMove");
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 5);
		float arg4 = (float)LuaScriptMgr.GetNumber(L, 6);
		UIEventListener.VoidDelegate arg5 = null;
		// Slot 7 may be a Lua function or a value holding a VoidDelegate. Any value that is not a
		// function, nil included, takes the GetNetObject path.
		LuaTypes funcType7 = LuaDLL.lua_type(L, 7);

		if (funcType7 != LuaTypes.LUA_TFUNCTION)
		{
			arg5 = (UIEventListener.VoidDelegate)LuaScriptMgr.GetNetObject(L, 7, typeof(UIEventListener.VoidDelegate));
		}
		else
		{
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 7);

			// The wrapper captures func and L. Each time the delegate fires, it pushes param0 as
			// the single argument and runs the function through PCall. The top saved by BeginPCall
			// is passed to PCall and EndPCall, so both work from the same stack position.
			arg5 = (param0) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		obj.dealChangLookAtTrans(arg0, arg1, arg2, arg3, arg4, arg5);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getCurJiaoH(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.TankSceneCameraMove obj = (Renvonor.TankSceneCameraMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Renvonor.TankSceneCameraMove");
		// getCurJiaoH and getCurJiaoZ each push one float and return 1, so Lua receives a single
		// number.
		float o = obj.getCurJiaoH();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getCurJiaoZ(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Renvonor.TankSceneCameraMove obj = (Renvonor.TankSceneCameraMove)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Renvonor.TankSceneCameraMove");
		float o = obj.getCurJiaoZ();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Through 'as', values that are not UnityEngine.Object become null, and the comparison
		// uses UnityEngine.Object's overloaded ==. As a result, a destroyed component equals nil,
		// and two non-Unity values compare equal.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
