// Stand-in for UnityEngine.Resources: loads the prefab files shipped under the program's
// Resources/ folder (see PrefabFile); any other asset, or a path with no file, loads as a blank
// placeholder named after it. Loaded assets are cached per path and are not in the scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Object, GameObject and component requests share one cache entry per path, so a component
    /// comes from the same object as its GameObject; other types are cached per path and type.
    /// </summary>
    public sealed class Resources
    {
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                string file = Path.Combine(Root, path + PrefabFile.Extension);
                Object cached;
                if (!s_Cache.TryGetValue(path, out cached))
                {
                    cached = File.Exists(file) ? PrefabFile.Read(file) : new GameObject(Path.GetFileName(path), true);
                    s_Cache[path] = cached;
                }
                GameObject go = (GameObject)cached;
                if (!typeof(Component).IsAssignableFrom(type)) return go;
                Component c = go.GetComponent(type);
                return c != null || File.Exists(file) ? c : go.AddComponent(type);
            }
            string key = path + "|" + type.FullName;
            Object asset;
            if (!s_Cache.TryGetValue(key, out asset))
            {
                if (type == typeof(TextAsset))
                {
                    string file = Path.Combine(Root, path + ".txt");
                    if (!File.Exists(file)) file = Path.Combine(Root, path + ".bytes");
                    asset = new TextAsset(File.Exists(file) ? File.ReadAllText(file) : string.Empty);
                }
                else if (type.GetConstructor(Type.EmptyTypes) != null)
                {
                    asset = (Object)Activator.CreateInstance(type);
                }
                else
                {
                    asset = (Object)RuntimeHelpers.GetUninitializedObject(type);
                }
                asset.name = Path.GetFileName(path);
                s_Cache[key] = asset;
            }
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is freed and the operation is already done, whereas Unity's finishes in
            // later frames.
            AsyncOperation op = new AsyncOperation();
            op.m_Done = true;
            return op;
        }
    }
}
