/// <summary>
/// Exposes SdkBase to Lua scripts through LuaScriptMgr. Register hands a table of method wrappers
/// and static field accessors to RegisterLib under the name "SdkBase", with MonoBehaviour as the
/// base type. Each wrapper reads its arguments from the Lua stack (slot 1 is the SdkBase object for
/// the instance methods) and turns any Lua function argument into a C# delegate that calls back
/// into Lua. It then calls the matching SdkBase member and returns how many values it pushed back.
/// Field setters read the new value from stack slot 3.
/// </summary>
public class SdkBaseWrap
{
	public SdkBaseWrap()
	{
	}
	
	/// <summary>
	/// The cached Type that GetClassType pushes to Lua.
	/// </summary>
	private static System.Type classType = typeof(SdkBase);

	public static void Register(System.IntPtr L)
	{
		// These strings are the names Lua code calls. "New" maps to a wrapper that raises an
		// error. "__eq" gives Lua equality through Lua_Eq.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("loadAppInfo", loadAppInfo),
			new LuaMethod("ShowLoginView", ShowLoginView),
			new LuaMethod("ShowPayView", ShowPayView),
			new LuaMethod("loginOut", loginOut),
			new LuaMethod("callFunction", callFunction),
			new LuaMethod("getQuickChannel", getQuickChannel),
			new LuaMethod("New", _CreateSdkBase),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a getter and a setter over a static member of SdkBase, so Lua reads and
		// writes go straight to state shared by every caller.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("instance", get_instance, set_instance),
			new LuaField("channel", get_channel, set_channel),
			new LuaField("idfa", get_idfa, set_idfa),
			new LuaField("idfv", get_idfv, set_idfv),
			new LuaField("imei", get_imei, set_imei),
		};

		LuaScriptMgr.RegisterLib(L, "SdkBase", typeof(SdkBase), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateSdkBase(System.IntPtr L)
	{
		// Any attempt to construct SdkBase from Lua is rejected with a Lua error.
		LuaInterface.LuaDLL.luaL_error(L, "SdkBase class does not have a constructor function");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		// Returning 1 tells Lua that one value was pushed.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_instance(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, SdkBase.instance);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_channel(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, SdkBase.channel);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_idfa(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, SdkBase.idfa);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_idfv(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, SdkBase.idfv);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_imei(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, SdkBase.imei);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_instance(System.IntPtr L)
	{
		// The value sits at stack slot 3, after the target and the key. Every setter here reads
		// from that slot.
		SdkBase.instance = (SdkBase)LuaScriptMgr.GetUnityObject(L, 3, typeof(SdkBase));
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_channel(System.IntPtr L)
	{
		// The Lua number is cast to int, which truncates toward zero. For example, 2.9 becomes 2
		// and -2.9 becomes -2.
		SdkBase.channel = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_idfa(System.IntPtr L)
	{
		SdkBase.idfa = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_idfv(System.IntPtr L)
	{
		SdkBase.idfv = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_imei(System.IntPtr L)
	{
		SdkBase.imei = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int loadAppInfo(System.IntPtr L)
	{
		// loadAppInfo is static, so there is no self slot and no argument is accepted.
		LuaScriptMgr.CheckArgsCount(L, 0);
		SdkBase.loadAppInfo();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ShowLoginView(System.IntPtr L)
	{
		// Slot 1 is self, slot 2 is a two-string callback and slot 3 is a no-argument callback.
		LuaScriptMgr.CheckArgsCount(L, 3);
		SdkBase obj = (SdkBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SdkBase");
		SdkBase.callback arg0 = null;
		LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

		// A value that is not a Lua function is read as a .NET object of the callback delegate
		// type.
		if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
		{
			arg0 = (SdkBase.callback)LuaScriptMgr.GetNetObject(L, 2, typeof(SdkBase.callback));
		}
		else
		{
			LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// The delegate captures this call's L and func. BeginPCall records the stack top, the
			// two strings are pushed as arguments, and EndPCall restores the top. Without that
			// restore, each callback would leave values on the stack.
			arg0 = (string param0, string param1) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.Push(L, param1);
				func.PCall(top, 2);
				func.EndPCall(top);
			};
		}

		SdkBase.callback_2 arg1 = null;
		LuaInterface.LuaTypes funcType3 = LuaInterface.LuaDLL.lua_type(L, 3);

		if (funcType3 != LuaInterface.LuaTypes.LUA_TFUNCTION)
		{
			arg1 = (SdkBase.callback_2)LuaScriptMgr.GetNetObject(L, 3, typeof(SdkBase.callback_2));
		}
		else
		{
			LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			// callback_2 takes no arguments, so func.Call() is enough and there is no push
			// sequence.
			arg1 = () =>
			{
				func.Call();
			};
		}

		// The SdkBase call gets the delegates. Nothing is pushed back, so the wrapper returns 0.
		obj.ShowLoginView(arg0, arg1);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ShowPayView(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		SdkBase obj = (SdkBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SdkBase");
		// Slot 2 must hold an SWriter object, which is passed through unchanged.
		Renvonor.SWriter arg0 = (Renvonor.SWriter)LuaScriptMgr.GetNetObject(L, 2, typeof(Renvonor.SWriter));
		SdkBase.callback arg1 = null;
		LuaInterface.LuaTypes funcType3 = LuaInterface.LuaDLL.lua_type(L, 3);

		if (funcType3 != LuaInterface.LuaTypes.LUA_TFUNCTION)
		{
			arg1 = (SdkBase.callback)LuaScriptMgr.GetNetObject(L, 3, typeof(SdkBase.callback));
		}
		else
		{
			LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 3);
			arg1 = (string param0, string param1) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.Push(L, param1);
				func.PCall(top, 2);
				func.EndPCall(top);
			};
		}

		obj.ShowPayView(arg0, arg1);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int loginOut(System.IntPtr L)
	{
		// The call takes two slots: self and the two-string callback.
		LuaScriptMgr.CheckArgsCount(L, 2);
		SdkBase obj = (SdkBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SdkBase");
		SdkBase.callback arg0 = null;
		LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

		if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
		{
			arg0 = (SdkBase.callback)LuaScriptMgr.GetNetObject(L, 2, typeof(SdkBase.callback));
		}
		else
		{
			LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			arg0 = (string param0, string param1) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.Push(L, param1);
				func.PCall(top, 2);
				func.EndPCall(top);
			};
		}

		obj.loginOut(arg0);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int callFunction(System.IntPtr L)
	{
		// The call takes four slots: self, a string name, an SWriter and the callback.
		LuaScriptMgr.CheckArgsCount(L, 4);
		SdkBase obj = (SdkBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SdkBase");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		Renvonor.SWriter arg1 = (Renvonor.SWriter)LuaScriptMgr.GetNetObject(L, 3, typeof(Renvonor.SWriter));
		SdkBase.callback arg2 = null;
		LuaInterface.LuaTypes funcType4 = LuaInterface.LuaDLL.lua_type(L, 4);

		if (funcType4 != LuaInterface.LuaTypes.LUA_TFUNCTION)
		{
			arg2 = (SdkBase.callback)LuaScriptMgr.GetNetObject(L, 4, typeof(SdkBase.callback));
		}
		else
		{
			LuaInterface.LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 4);
			arg2 = (string param0, string param1) =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.Push(L, param1);
				func.PCall(top, 2);
				func.EndPCall(top);
			};
		}

		obj.callFunction(arg0, arg1, arg2);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int getQuickChannel(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SdkBase obj = (SdkBase)LuaScriptMgr.GetUnityObjectSelf(L, 1, "SdkBase");
		// The int result is pushed as a Lua number, and the wrapper returns 1 for that one value.
		System.Int32 o = obj.getQuickChannel();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Lua_Eq(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Both operands go through "as UnityEngine.Object", so values of any other type become
		// null. The comparison uses UnityEngine.Object's == operator.
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
