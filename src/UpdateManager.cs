using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Assets that updates download into the folder initBundle indexes. Each file is one asset, known
/// by its path without extension ("config/items.txt" answers "config/items"): text files (.txt,
/// .bytes) load as TextAssets, images (.png, .jpg) as Texture2Ds and prefab files (.prefab.json,
/// as under Resources/) as GameObjects. A loaded asset is kept until clearBundle, the index until
/// clearDLC.
/// </summary>
public class UpdateManager
{
    private static UpdateManager instance;

    private Dictionary<string, string> dlcIndex = new Dictionary<string, string>();
    private Dictionary<string, Object> loaded = new Dictionary<string, Object>();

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
            dlcIndex[file.EndsWith(PrefabFile.Extension) ? Path.ChangeExtension(key, null) : key] = file;
        }
    }

    /// <summary>
    /// The downloaded asset for path, or null when no update brought one.
    /// </summary>
    public Object LoadBundle(string path)
    {
        Object asset;
        if (loaded.TryGetValue(path, out asset))
        {
            return asset;
        }
        string file;
        if (!dlcIndex.TryGetValue(path, out file) || !File.Exists(file))
        {
            return null;
        }
        string ext = Path.GetExtension(file).ToLowerInvariant();
        if (ext == ".txt" || ext == ".bytes")
        {
            asset = new TextAsset(File.ReadAllText(file));
        }
        else if (ext == ".png" || ext == ".jpg")
        {
            asset = new WWW("file://" + file).texture;
        }
        else if (file.EndsWith(PrefabFile.Extension))
        {
            asset = PrefabFile.Read(file);
        }
        else
        {
            return null;
        }
        asset.name = Path.GetFileName(path);
        loaded[path] = asset;
        return asset;
    }

    public void clearBundle()
    {
        loaded.Clear();
    }

    public void clearDLC()
    {
        dlcIndex.Clear();
    }
}
