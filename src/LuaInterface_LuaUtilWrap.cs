/// <summary>
/// Exposes the static members of LuaInterface.LuaUtil to Lua scripts as a library named
/// "LuaInterface.LuaUtil". Register builds tables of name/callback pairs and two read-only property
/// getters, then passes them to LuaScriptMgr.RegisterLib. Every callback follows the same steps: it
/// checks how many arguments are on the Lua stack, reads them by 1-based index, calls the matching
/// LuaUtil static, pushes any result and returns how many values it pushed. The only shared state
/// is the cached Type that GetClassType hands back to Lua.
/// </summary>
public class LuaInterface_LuaUtilWrap
{
	public LuaInterface_LuaUtilWrap()
	{
	}
	/// <summary>
	/// Cached once per class load. GetClassType pushes this Type object so that Lua code can get
	/// the wrapped type without a lookup.
	/// </summary>
	private static System.Type classType = typeof(LuaInterface.LuaUtil);

	/// <summary>
	/// Lua scripts can reach the private callbacks below only through the delegates built here. A
	/// method left out of the arrays cannot be called from Lua.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		// Each string is the name Lua scripts use, and it need not match the C# method. For
		// example, Lua "New" runs _CreateLuaInterface_LuaUtil.
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("HashToMD5Hex", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.HashToMD5Hex)),
			new LuaMethod("md5", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.md5)),
			new LuaMethod("md5file", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.md5file)),
			new LuaMethod("ClearMemory", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.ClearMemory)),
			new LuaMethod("AppContentPath", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.AppContentPath)),
			new LuaMethod("AddClick", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.AddClick)),
			new LuaMethod("LuaPath", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.LuaPath)),
			new LuaMethod("SearchLuaPath", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.SearchLuaPath)),
			new LuaMethod("AddLuaPath", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.AddLuaPath)),
			new LuaMethod("RemoveLuaPath", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.RemoveLuaPath)),
			new LuaMethod("Log", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.Log)),
			new LuaMethod("LogWarning", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.LogWarning)),
			new LuaMethod("LogError", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.LogError)),
			new LuaMethod("LoadAsset", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.LoadAsset)),
			new LuaMethod("AddComponent", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.AddComponent)),
			new LuaMethod("LoadPrefab", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.LoadPrefab)),
			new LuaMethod("CallMethod", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.CallMethod)),
			new LuaMethod("CheckEnvironment", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.CheckEnvironment)),
			new LuaMethod("CurSceneOnEnter", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.CurSceneOnEnter)),
			new LuaMethod("New", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap._CreateLuaInterface_LuaUtil)),
			new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.GetClassType))
		};
		// Each field gets a getter and a null setter, so this registration supplies no way to
		// assign DataPath or isApplePlatform from Lua.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("DataPath", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.get_DataPath), null),
			new LuaField("isApplePlatform", new LuaInterface.LuaCSFunction(LuaInterface_LuaUtilWrap.get_isApplePlatform), null)
		};
		// The library name, the wrapped type, both tables and object as the base type all go to
		// LuaScriptMgr, which performs the actual binding.
		LuaScriptMgr.RegisterLib(L, "LuaInterface.LuaUtil", typeof(LuaInterface.LuaUtil), methods, fields, typeof(object));
	}

	/// <summary>
	/// The attribute marks the method as a LuaCSFunction that native Lua code calls back into.
	/// Every callback in this class carries it for that reason.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateLuaInterface_LuaUtil(System.IntPtr L)
	{
		int result;
		// The constructor is reached only with an empty stack. A call such as LuaUtil.New(1)
		// leaves the stack top at 1 and takes the error branch.
		if (LuaInterface.LuaDLL.lua_gettop(L) == 0)
		{
			LuaInterface.LuaUtil o = new LuaInterface.LuaUtil();
			LuaScriptMgr.PushObject(L, o);
			result = 1;
		}
		else
		{
			// The error is reported to Lua as "invalid arguments". The return value of 0 means no
			// value was pushed.
			LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: LuaInterface.LuaUtil.New");
			result = 0;
		}
		return result;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, LuaInterface_LuaUtilWrap.classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_DataPath(System.IntPtr L)
	{
		// The static property is read again on every access from Lua, so a change in its value is
		// seen the next time a script reads it.
		LuaScriptMgr.Push(L, LuaInterface.LuaUtil.DataPath);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isApplePlatform(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, LuaInterface.LuaUtil.isApplePlatform);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int HashToMD5Hex(System.IntPtr L)
	{
		// An exact count of 1 is required, so the call is rejected with zero arguments or with
		// extra ones. The single string is the input whose hex hash is pushed back.
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		string s = LuaInterface.LuaUtil.HashToMD5Hex(luaString);
		LuaScriptMgr.Push(L, s);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int md5(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		string s = LuaInterface.LuaUtil.md5(luaString);
		LuaScriptMgr.Push(L, s);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int md5file(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		// The string argument is passed unchanged to LuaUtil.md5file, and its returned string is
		// pushed as the single result.
		string s = LuaInterface.LuaUtil.md5file(luaString);
		LuaScriptMgr.Push(L, s);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ClearMemory(System.IntPtr L)
	{
		// The check requires the call to have no arguments at all. Returning 0 tells Lua that
		// nothing was pushed.
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaInterface.LuaUtil.ClearMemory();
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int AppContentPath(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		string s = LuaInterface.LuaUtil.AppContentPath();
		LuaScriptMgr.Push(L, s);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int AddClick(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Argument 1 is fetched as a GameObject and cast. Argument 2 is read as a plain object
		// with no type check in this wrapper, and both go to LuaUtil.AddClick.
		UnityEngine.GameObject gameObject = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		object varObject = LuaScriptMgr.GetVarObject(L, 2);
		LuaInterface.LuaUtil.AddClick(gameObject, varObject);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int LuaPath(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		// The string is mapped through LuaUtil.LuaPath and the resulting string is returned to
		// Lua. SearchLuaPath below follows the same steps with a different static.
		string s = LuaInterface.LuaUtil.LuaPath(luaString);
		LuaScriptMgr.Push(L, s);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SearchLuaPath(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		string s = LuaInterface.LuaUtil.SearchLuaPath(luaString);
		LuaScriptMgr.Push(L, s);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int AddLuaPath(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		// This call only changes state inside LuaUtil and pushes no result. RemoveLuaPath mirrors
		// it with the same one-string argument.
		LuaInterface.LuaUtil.AddLuaPath(luaString);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int RemoveLuaPath(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		LuaInterface.LuaUtil.RemoveLuaPath(luaString);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Log(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		// Log, LogWarning and LogError differ only in which LuaUtil static receives the single
		// string.
		LuaInterface.LuaUtil.Log(luaString);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int LogWarning(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		LuaInterface.LuaUtil.LogWarning(luaString);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int LogError(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		LuaInterface.LuaUtil.LogError(luaString);
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int LoadAsset(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The order of the arguments matters: the bundle comes first and the asset name second.
		// The loaded GameObject is pushed back to Lua.
		UnityEngine.AssetBundle assetBundle = (UnityEngine.AssetBundle)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.AssetBundle));
		string luaString = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.GameObject o = LuaInterface.LuaUtil.LoadAsset(assetBundle, luaString);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int AddComponent(System.IntPtr L)
	{
		// Exactly three arguments are required: the target GameObject, then two strings passed in
		// order as the assembly and the class name. The added Component is pushed back.
		LuaScriptMgr.CheckArgsCount(L, 3);
		UnityEngine.GameObject gameObject = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		string assembly = LuaScriptMgr.GetLuaString(L, 2);
		string classname = LuaScriptMgr.GetLuaString(L, 3);
		UnityEngine.Component o = LuaInterface.LuaUtil.AddComponent(gameObject, assembly, classname);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int LoadPrefab(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string luaString = LuaScriptMgr.GetLuaString(L, 1);
		// Takes one name string and returns the GameObject from LuaUtil.LoadPrefab as the single
		// Lua result.
		UnityEngine.GameObject o = LuaInterface.LuaUtil.LoadPrefab(luaString);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CallMethod(System.IntPtr L)
	{
		// Unlike the other callbacks, no fixed count is checked here, so any number of extra
		// arguments after the module and function names is accepted. With exactly two arguments,
		// count - 2 is 0 and no parameters are collected.
		int count = LuaInterface.LuaDLL.lua_gettop(L);
		string module = LuaScriptMgr.GetLuaString(L, 1);
		string func = LuaScriptMgr.GetLuaString(L, 2);
		// Collects count - 2 values starting at index 3. For example, 4 arguments on the stack give
		// 2 parameters, taken from indices 3 and 4.
		object[] paramsObject = LuaScriptMgr.GetParamsObject(L, 3, count - 2);
		object[] results = LuaInterface.LuaUtil.CallMethod(module, func, paramsObject);
		// All results go back as one array value rather than as separate Lua values. That is why
		// the method returns 1 whatever the array's length.
		LuaScriptMgr.PushArray(L, results);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CheckEnvironment(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Takes no arguments and returns LuaUtil.CheckEnvironment's bool to Lua as a single
		// boolean.
		bool b = LuaInterface.LuaUtil.CheckEnvironment();
		LuaScriptMgr.Push(L, b);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CurSceneOnEnter(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// A zero-argument call whose only effect happens inside LuaUtil. It returns 0 because
		// nothing is pushed.
		LuaInterface.LuaUtil.CurSceneOnEnter();
		return 0;
	}
}
