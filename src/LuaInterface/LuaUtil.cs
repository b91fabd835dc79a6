using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace LuaInterface
{
    /// <summary>
    /// Paths and helpers for Lua. The Launcher unpacks the Lua and data archives into DataPath.
    /// </summary>
    public class LuaUtil
    {
        // Folders SearchLuaPath looks in before the unpacked Lua folder
        private static List<string> luaPaths = new List<string>();

        public static string DataPath
        {
            get { return Download.DownloadManager.downloadDataPath + "Assets/"; }
        }

        public static bool isApplePlatform
        {
            get
            {
                return Application.platform == RuntimePlatform.IPhonePlayer
                    || Application.platform == RuntimePlatform.OSXPlayer;
            }
        }

        public static string HashToMD5Hex(string source)
        {
            return md5(source);
        }

        // 字符串的md5, 小写十六进制
        public static string md5(string source)
        {
            return toHex(MD5.HashData(Encoding.UTF8.GetBytes(source)));
        }

        public static string md5file(string file)
        {
            using (FileStream fs = File.OpenRead(file))
            {
                return toHex(MD5.HashData(fs));
            }
        }

        private static string toHex(byte[] hash)
        {
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        public static void ClearMemory()
        {
            GC.Collect();
            Resources.UnloadUnusedAssets();
            if (LuaScriptMgr.Instance != null)
            {
                LuaScriptMgr.Instance.LuaGC();
            }
        }

        /// <summary>
        /// The packaged content folder, where the Launcher finds version, files.txt and the archives.
        /// </summary>
        public static string AppContentPath()
        {
            return Application.streamingAssetsPath + "/";
        }

        /// <summary>
        /// A click on the button go calls the Lua function with go.
        /// </summary>
        public static void AddClick(GameObject go, object luafunc)
        {
            LuaFunction func = luafunc as LuaFunction;
            EventDelegate.Add(go.GetComponent<UIButton>().onClick, delegate
            {
                int top = func.BeginPCall();
                LuaScriptMgr.Push(func.GetLuaState(), go);
                func.PCall(top, 1);
                func.EndPCall(top);
            });
        }

        // "app.AppMain" -> DataPath + "Lua/app/AppMain.lua"
        public static string LuaPath(string name)
        {
            return DataPath + "Lua/" + name.Replace('.', '/') + ".lua";
        }

        /// <summary>
        /// The first folder added with AddLuaPath, then the unpacked Lua folder, that holds
        /// fileName; null when none does.
        /// </summary>
        public static string SearchLuaPath(string fileName)
        {
            foreach (string path in luaPaths)
            {
                if (File.Exists(Path.Combine(path, fileName)))
                {
                    return Path.Combine(path, fileName);
                }
            }
            string own = DataPath + "Lua/" + fileName;
            return File.Exists(own) ? own : null;
        }

        public static void AddLuaPath(string path)
        {
            if (!luaPaths.Contains(path))
            {
                luaPaths.Add(path);
            }
        }

        public static void RemoveLuaPath(string path)
        {
            luaPaths.Remove(path);
        }

        public static void Log(string str)
        {
            Debug.Log(str);
        }

        public static void LogWarning(string str)
        {
            Debug.LogWarning(str);
        }

        public static void LogError(string str)
        {
            Debug.LogError(str);
        }

        // Looked up as every prefab is (updates, then Resources); the bundle is not read.
        public static GameObject LoadAsset(AssetBundle bundle, string name)
        {
            return Race.Utilities.GetPrefab(name);
        }

        /// <summary>
        /// Adds the component class named in the given assembly, e.g. ("Program", "TimerClock").
        /// </summary>
        public static Component AddComponent(GameObject go, string assembly, string classname)
        {
            Type t = Assembly.Load(assembly).GetType(classname);
            return go.AddComponent(t);
        }

        public static GameObject LoadPrefab(string name)
        {
            return Race.PrefabPool.GetInstance().GetPrefab(name);
        }

        /// <summary>
        /// Calls the Lua function module.func with args and returns what it returned (null for
        /// nothing, no such function or an error).
        /// </summary>
        public static object[] CallMethod(string module, string func, params object[] args)
        {
            LuaFunction luaFunc = LuaScriptMgr.Instance.GetLuaFunction(module + "." + func);
            if (luaFunc == null)
            {
                return null;
            }
            IntPtr L = luaFunc.GetLuaState();
            int top = luaFunc.BeginPCall();
            foreach (object arg in args)
            {
                LuaScriptMgr.PushVarObject(L, arg);
            }
            object[] results = luaFunc.PCall(top, args.Length) ? luaFunc.PopValues(top) : null;
            luaFunc.EndPCall(top);
            return results;
        }

        /// <summary>
        /// True once the Launcher has unpacked the Lua scripts.
        /// </summary>
        public static bool CheckEnvironment()
        {
            return Directory.Exists(DataPath + "Lua");
        }

        // 进入场景后释放上个场景的资源
        public static void CurSceneOnEnter()
        {
            ClearMemory();
        }
    }
}
