/*
 * Exposes the static file and path helpers of Renvonor.FileUtils to Lua, using the same binding
 * pattern: Register collects LuaMethod entries and hands them to LuaScriptMgr.RegisterLib. Each
 * binding checks the argument count, reads arguments by stack position, calls the FileUtils
 * method, and returns the number of values it pushed. Strings are read with GetLuaString. Byte
 * arrays are converted from Lua arrays of numbers and pushed back with PushArray. Streams must
 * already be .NET objects held by Lua. The two methods with an out parameter return two values to
 * Lua.
 */
using UnityEngine;
using System.Collections;
using 	System.Collections.Generic;
using 	System.IO;
using 	System;
using ICSharpCode.SharpZipLib.Zip;
using LuaInterface;
using Renvonor;



/// <summary>
/// Exposes static file helpers of Renvonor.FileUtils to Lua under "Renvonor.FileUtils", with
/// System.Object as the base type.
/// </summary>
public class Renvonor_FileUtilsWrap
{
    public Renvonor_FileUtilsWrap() { }
    /// <summary>
    /// Cached Type that GetClassType pushes back to Lua.
    /// </summary>
    static System.Type classType = typeof(Renvonor.FileUtils);

    public static void Register(System.IntPtr L)
    {
        // Entry names match the FileUtils method names, including the lower-case getFileText. New
        // and GetClassType are appended after the file helpers.
        LuaMethod[] methods = new LuaMethod[]
        {
            //methods array
            new LuaMethod("GetStreamingAssetsDataPath", new LuaCSFunction(GetStreamingAssetsDataPath)),
            new LuaMethod("GetPersistentAssetsDataPath", new LuaCSFunction(GetPersistentAssetsDataPath)),
            new LuaMethod("GetApplicationDataPath", new LuaCSFunction(GetApplicationDataPath)),
            new LuaMethod("GetAppContentPath", new LuaCSFunction(GetAppContentPath)),
            new LuaMethod("GetDataPath", new LuaCSFunction(GetDataPath)),
            new LuaMethod("CreateFile", new LuaCSFunction(CreateFile)),
            new LuaMethod("DeleteFile", new LuaCSFunction(DeleteFile)),
            new LuaMethod("LoadFileLinesToList", new LuaCSFunction(LoadFileLinesToList)),
            new LuaMethod("GetAssetBundlePath", new LuaCSFunction(GetAssetBundlePath)),
            new LuaMethod("GetResVerPath", new LuaCSFunction(GetResVerPath)),
            new LuaMethod("GetXDPath", new LuaCSFunction(GetXDPath)),
            new LuaMethod("UnZipBytes", new LuaCSFunction(UnZipBytes)),
            new LuaMethod("UnZipFile", new LuaCSFunction(UnZipFile)),
            new LuaMethod("GetFileName", new LuaCSFunction(GetFileName)),
            new LuaMethod("SaveDataToFile", new LuaCSFunction(SaveDataToFile)),
            new LuaMethod("TryGetFileBytes", new LuaCSFunction(TryGetFileBytes)),
            new LuaMethod("GetPersistentFileData", new LuaCSFunction(GetPersistentFileData)),
            new LuaMethod("XUnZipXD", new LuaCSFunction(XUnZipXD)),
            new LuaMethod("CopyTo", new LuaCSFunction(CopyTo)),
            new LuaMethod("ClearDirectory", new LuaCSFunction(ClearDirectory)),
            new LuaMethod("getFileText", new LuaCSFunction(getFileText)),
            
            new LuaMethod("New", new LuaCSFunction(_CreateRenvonor_FileUtils)),
            new LuaMethod("GetClassType", new LuaCSFunction(GetClassType)),
        };

        // No fields are exposed, so Lua sees only the methods in the array above.
        LuaField[] fields = new LuaField[]
        {
            //field array
        };

        LuaScriptMgr.RegisterLib(L, "Renvonor.FileUtils", typeof(Renvonor.FileUtils), methods, fields, 
            typeof(System.Object));
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateRenvonor_FileUtils(System.IntPtr L)
    {
        // Counts the values on the Lua stack to choose a path. With zero arguments, a new
        // FileUtils is created and pushed as one object. Any other count, for example New(1),
        // raises a Lua error and pushes nothing.
        int count = LuaDLL.lua_gettop(L);

        if (count == 0)
        {
            Renvonor.FileUtils obj = new Renvonor.FileUtils();
            LuaScriptMgr.PushObject(L, obj);
            return 1;
        }
        else
        {
            LuaDLL.luaL_error(L, "invalid arguments to method: Renvonor.FileUtils.New");
        }

        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetClassType(System.IntPtr L)
    {
        LuaScriptMgr.Push(L, classType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetStreamingAssetsDataPath(System.IntPtr L)
    {
        // The path helpers that take an argument require one string, pass it straight through to
        // FileUtils, and push the resulting path string.
        LuaScriptMgr.CheckArgsCount(L, 1);
        string arg0 = LuaScriptMgr.GetLuaString(L, 1);
        string o = Renvonor.FileUtils.GetStreamingAssetsDataPath(arg0);
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetPersistentAssetsDataPath(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        string arg0 = LuaScriptMgr.GetLuaString(L, 1);
        string o = Renvonor.FileUtils.GetPersistentAssetsDataPath(arg0);
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetApplicationDataPath(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        string arg0 = LuaScriptMgr.GetLuaString(L, 1);
        string o = Renvonor.FileUtils.GetApplicationDataPath(arg0);
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetAppContentPath(System.IntPtr L)
    {
        // This getter and the other zero-argument path getters are checked for no arguments, then
        // push the single string FileUtils returns.
        LuaScriptMgr.CheckArgsCount(L, 0);
        string o = Renvonor.FileUtils.GetAppContentPath();
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetDataPath(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 0);
        string o = Renvonor.FileUtils.GetDataPath();
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CreateFile(System.IntPtr L)
    {
        // All three arguments are read as strings and passed in the same order. Nothing is pushed,
        // so Lua receives no return value.
        LuaScriptMgr.CheckArgsCount(L, 3);
        string arg0 = LuaScriptMgr.GetLuaString(L, 1);
        string arg1 = LuaScriptMgr.GetLuaString(L, 2);
        string arg2 = LuaScriptMgr.GetLuaString(L, 3);
        Renvonor.FileUtils.CreateFile(arg0, arg1, arg2);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int DeleteFile(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        string arg0 = LuaScriptMgr.GetLuaString(L, 1);
        string arg1 = LuaScriptMgr.GetLuaString(L, 2);
        Renvonor.FileUtils.DeleteFile(arg0, arg1);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int LoadFileLinesToList(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        string arg0 = LuaScriptMgr.GetLuaString(L, 1);
        string arg1 = LuaScriptMgr.GetLuaString(L, 2);
        // The ArrayList is pushed with PushObject, so Lua receives the list object itself rather
        // than a Lua table.
        System.Collections.ArrayList o = Renvonor.FileUtils.LoadFileLinesToList(arg0, arg1);
        LuaScriptMgr.PushObject(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetAssetBundlePath(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 0);
        string o = Renvonor.FileUtils.GetAssetBundlePath();
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetResVerPath(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 0);
        string o = Renvonor.FileUtils.GetResVerPath();
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetXDPath(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 0);
        string o = Renvonor.FileUtils.GetXDPath();
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int UnZipBytes(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        // GetArrayNumber converts the Lua argument to a byte[] element by element. The unzipped
        // result is pushed back as an array with PushArray.
        byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 1);
        byte[] o = Renvonor.FileUtils.UnZipBytes(arg0);
        LuaScriptMgr.PushArray(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int UnZipFile(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        string arg0 = LuaScriptMgr.GetLuaString(L, 1);
        byte[] o = Renvonor.FileUtils.UnZipFile(arg0);
        LuaScriptMgr.PushArray(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetFileName(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        string arg0 = LuaScriptMgr.GetLuaString(L, 1);
        string o = Renvonor.FileUtils.GetFileName(arg0);
        LuaScriptMgr.Push(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SaveDataToFile(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        // The byte data is the first Lua argument and the target path is the second.
        byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 1);
        string arg1 = LuaScriptMgr.GetLuaString(L, 2);
        Renvonor.FileUtils.SaveDataToFile(arg0, arg1);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int TryGetFileBytes(System.IntPtr L)
    {
        // The count check requires two arguments, but only the first is read. The second Lua
        // argument is ignored, and the bytes come back through the out parameter instead.
        LuaScriptMgr.CheckArgsCount(L, 2);
        string arg0 = LuaScriptMgr.GetLuaString(L, 1);
        byte[] arg1 = null;
        bool o = Renvonor.FileUtils.TryGetFileBytes(arg0, out arg1);
        // Pushes the success flag first and the bytes second, so Lua receives two results, ok and
        // bytes. When ok is false, the bytes are whatever FileUtils left in the out value.
        LuaScriptMgr.Push(L, o);
        LuaScriptMgr.PushArray(L, arg1);
        return 2;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int GetPersistentFileData(System.IntPtr L)
    {
        // Uses the same two-result shape as TryGetFileBytes: the second argument satisfies the
        // count check but is not read, and Lua receives the flag followed by the bytes.
        LuaScriptMgr.CheckArgsCount(L, 2);
        string arg0 = LuaScriptMgr.GetLuaString(L, 1);
        byte[] arg1 = null;
        bool o = Renvonor.FileUtils.GetPersistentFileData(arg0, out arg1);
        LuaScriptMgr.Push(L, o);
        LuaScriptMgr.PushArray(L, arg1);
        return 2;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int XUnZipXD(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        string arg0 = LuaScriptMgr.GetLuaString(L, 1);
        // Takes a path string and pushes the returned byte[] as a Lua array, in the same way as
        // UnZipFile.
        byte[] o = Renvonor.FileUtils.XUnZipXD(arg0);
        LuaScriptMgr.PushArray(L, o);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CopyTo(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 2);
        // Both arguments must be .NET Stream objects already held by Lua. GetNetObject reads each
        // one as a Stream, and the two are passed in argument order.
        System.IO.Stream arg0 = (System.IO.Stream)LuaScriptMgr.GetNetObject(L, 1, typeof(System.IO.Stream));
        System.IO.Stream arg1 = (System.IO.Stream)LuaScriptMgr.GetNetObject(L, 2, typeof(System.IO.Stream));
        Renvonor.FileUtils.CopyTo(arg0, arg1);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ClearDirectory(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        string arg0 = LuaScriptMgr.GetLuaString(L, 1);
        // Passes the directory path straight through, and no result is returned to Lua.
        Renvonor.FileUtils.ClearDirectory(arg0);
        return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int getFileText(System.IntPtr L)
    {
        LuaScriptMgr.CheckArgsCount(L, 1);
        string arg0 = LuaScriptMgr.GetLuaString(L, 1);
        // The file contents come back as one string, which is pushed as a single return value.
        string o = Renvonor.FileUtils.getFileText(arg0);
        LuaScriptMgr.Push(L, o);
        return 1;
    }
}
