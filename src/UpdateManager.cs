using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Asset bundles downloaded by updates. initBundle indexes the bundle files of a folder by their
/// path without extension ("UIPrefab/Base/View.bundle" answers "UIPrefab/Base/View"); a bundle is
/// loaded on first use and kept until clearBundle.
/// </summary>
public class UpdateManager
{
    private static UpdateManager instance;

    private Dictionary<string, string> dlcIndex = new Dictionary<string, string>();
    private Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

    public static UpdateManager GetInstance()
    {
        if (instance == null)
        {
            instance = new UpdateManager();
        }
        return instance;
    }

    public void initBundle(string dir)
    {
        if (!Directory.Exists(dir))
        {
            return;
        }
        foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
        {
            string key = Path.ChangeExtension(Path.GetRelativePath(dir, file), null).Replace('\\', '/');
            dlcIndex[key] = file;
        }
    }

    /// <summary>
    /// The asset named after the last part of path in its bundle, or null when no bundle has it.
    /// </summary>
    public Object LoadBundle(string path)
    {
        AssetBundle bundle;
        if (!bundles.TryGetValue(path, out bundle))
        {
            string file;
            if (!dlcIndex.TryGetValue(path, out file) || !File.Exists(file))
            {
                return null;
            }
            bundle = AssetBundle.LoadFromFile(file);
            if (bundle == null)
            {
                return null;
            }
            bundles[path] = bundle;
        }
        return bundle.LoadAsset(Path.GetFileName(path));
    }

    public void clearBundle()
    {
        foreach (AssetBundle bundle in bundles.Values)
        {
            bundle.Unload(false);
        }
        bundles.Clear();
    }

    public void clearDLC()
    {
        dlcIndex.Clear();
    }
}
