/*
 * Exposes the Download.DownloadManager singleton to Lua scripts through static callbacks that the
 * Lua runtime calls by name. Register builds a method table and a read-only field table and hands
 * both to LuaScriptMgr under the dotted name "Download.DownloadManager". Each instance wrapper
 * checks the argument count, reads the receiver from stack index 1 and the arguments from the
 * slots after it, forwards the call, and returns how many results it pushed. Scripts must get the
 * object through GetInstance, because "New" only raises an error.
 */
using System;
using LuaInterface;

public class Download_DownloadManagerWrap
{
	/// <summary>
	/// Must run against a Lua state before any script uses "Download.DownloadManager", since the
	/// name and every callback below become reachable only through the tables built here.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Each entry maps the name Lua sees to a static callback. "__eq" is installed as the
		// equality metamethod, so the Lua == operator on two wrapped objects goes through Lua_Eq.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetInstance", GetInstance),
			new LuaMethod("dowload", dowload),
			new LuaMethod("deleteFile", deleteFile),
			new LuaMethod("deleteDir", deleteDir),
			new LuaMethod("deleteDirs", deleteDirs),
			new LuaMethod("getCurDownloaded", getCurDownloaded),
			new LuaMethod("renameFile", renameFile),
			new LuaMethod("getFileMd5", getFileMd5),
			new LuaMethod("getPlatformId", getPlatformId),
			new LuaMethod("getPlatform", getPlatform),
			new LuaMethod("getVersion", getVersion),
			new LuaMethod("getPkgVersion", getPkgVersion),
			new LuaMethod("modifyVersion", modifyVersion),
			new LuaMethod("modifyIntVersion", modifyIntVersion),
			new LuaMethod("clearLuaAndDataCache", clearLuaAndDataCache),
			new LuaMethod("unzipActUpdate", unzipActUpdate),
			new LuaMethod("New", _CreateDownload_DownloadManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// The setter slot is null, so scripts can read downloadDataPath but get no setter for it.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("downloadDataPath", get_downloadDataPath, null),
		};

		// The singleton generic type is passed as the base type, so that type is registered as the
		// parent of this class's Lua table.
		LuaScriptMgr.RegisterLib(L, "Download.DownloadManager", typeof(Download.DownloadManager), regs, fields, typeof(Race.Singleton<Download.DownloadManager>));
	}

	/// <summary>
	/// Cached once so every GetClassType call pushes the same Type object.
	/// </summary>
	static Type classType = typeof(Download.DownloadManager);

	/// <summary>
	/// This attribute marks the method as callable from native Lua code, which ahead-of-time
	/// compiled platforms need before a static method can be handed over as a function pointer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateDownload_DownloadManager(IntPtr L)
	{
		// Raises a Lua error, so a script calling DownloadManager.New() fails and has to use
		// GetInstance instead.
		LuaDLL.luaL_error(L, "Download.DownloadManager class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_downloadDataPath(IntPtr L)
	{
		LuaScriptMgr.Push(L, Download.DownloadManager.downloadDataPath);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInstance(IntPtr L)
	{
		// Expects zero arguments, so it must be called with dot syntax; colon syntax would pass
		// the table as an extra argument and fail the count.
		LuaScriptMgr.CheckArgsCount(L, 0);
		Download.DownloadManager o = Download.DownloadManager.GetInstance();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int dowload(IntPtr L)
	{
		// Five slots means the receiver plus four arguments, so scripts call obj:dowload(a, b, c,
		// fn). The Lua function is wrapped and passed on; the wrapper returns 0 because it pushes
		// no result.
		LuaScriptMgr.CheckArgsCount(L, 5);
		Download.DownloadManager obj = (Download.DownloadManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Download.DownloadManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		LuaFunction arg3 = LuaScriptMgr.GetLuaFunction(L, 5);
		obj.dowload(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int deleteFile(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Download.DownloadManager obj = (Download.DownloadManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Download.DownloadManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.deleteFile(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int deleteDir(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Download.DownloadManager obj = (Download.DownloadManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Download.DownloadManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.deleteDir(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int deleteDirs(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Download.DownloadManager obj = (Download.DownloadManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Download.DownloadManager");
		// The second argument must already be a DirectoryInfo object on the Lua side, not a path
		// string, unlike deleteDir, which takes a string.
		System.IO.DirectoryInfo arg0 = (System.IO.DirectoryInfo)LuaScriptMgr.GetNetObject(L, 2, typeof(System.IO.DirectoryInfo));
		obj.deleteDirs(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getCurDownloaded(IntPtr L)
	{
		// A count of 1 is the receiver alone, so this is called as obj:getCurDownloaded() with no
		// further arguments; the int result is pushed as a Lua number.
		LuaScriptMgr.CheckArgsCount(L, 1);
		Download.DownloadManager obj = (Download.DownloadManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Download.DownloadManager");
		int o = obj.getCurDownloaded();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int renameFile(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		Download.DownloadManager obj = (Download.DownloadManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Download.DownloadManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		obj.renameFile(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getFileMd5(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Download.DownloadManager obj = (Download.DownloadManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Download.DownloadManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Pushes the string from getFileMd5 as the single return value for the script.
		string o = obj.getFileMd5(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getPlatformId(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Download.DownloadManager obj = (Download.DownloadManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Download.DownloadManager");
		int o = obj.getPlatformId();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getPlatform(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Download.DownloadManager obj = (Download.DownloadManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Download.DownloadManager");
		string o = obj.getPlatform();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getVersion(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Download.DownloadManager obj = (Download.DownloadManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Download.DownloadManager");
		string o = obj.getVersion();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getPkgVersion(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Download.DownloadManager obj = (Download.DownloadManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Download.DownloadManager");
		string o = obj.getPkgVersion();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int modifyVersion(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Download.DownloadManager obj = (Download.DownloadManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Download.DownloadManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.modifyVersion(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int modifyIntVersion(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Download.DownloadManager obj = (Download.DownloadManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Download.DownloadManager");
		// The Lua number is cast to int, which drops any fraction toward zero, so 3.9 becomes 3
		// and -2.5 becomes -2 before modifyIntVersion sees it.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.modifyIntVersion(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearLuaAndDataCache(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		Download.DownloadManager obj = (Download.DownloadManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Download.DownloadManager");
		obj.clearLuaAndDataCache();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int unzipActUpdate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		Download.DownloadManager obj = (Download.DownloadManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "Download.DownloadManager");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.unzipActUpdate(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The "as" cast turns any operand that is not a UnityEngine.Object into null before the
		// comparison.
		UnityEngine.Object lhs = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object rhs = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// This uses UnityEngine.Object's overloaded ==, not plain reference equality on the Lua
		// wrappers, and the bool result is pushed back to Lua.
		bool o = lhs == rhs;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
