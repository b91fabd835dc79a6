/*
 * Each test starts Lua with PERSISTENT_DATA_PATH pointed at a fresh temp folder, writes the files
 * that case needs, runs a Lua chunk or file through the wraps, and checks both the values Lua
 * returns and the files left on disk. Work that finishes later, such as downloads and the log
 * post, is awaited with a ten-second limit, either by running frames in WaitForLua or by polling a
 * LoopbackServer. Dispose empties the pools and caches, destroys the singletons' objects and
 * resets the stored version, so that none of this reaches the next test. It then restores the
 * variable and deletes the folder.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using Download;
using GameServer;
using LuaInterface;
using Race;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Prefabs and assets, settings and flags, and downloads, as the game's Lua drives them through
// their wraps. Each test has its own persistent data folder.
public class AssetAndDownloadTests : IDisposable
{
    /// <summary>
    /// The Guid in "N" form is 32 hex digits without dashes. xUnit makes a new instance for every
    /// test, so every test gets its own folder.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "assets-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Kept so Dispose can put it back. If the variable was unset this is null, and setting null
    /// removes the variable again.
    /// </summary>
    private readonly string oldDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
    private readonly LuaScriptMgr lua;

    public AssetAndDownloadTests()
    {
        // Set before the LuaScriptMgr is made, so PlayerPrefs.txt and the other files written
        // during the test fall under dir, as the settings test reads back.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
        lua = new LuaScriptMgr();
        lua.Start();
    }

    public void Dispose()
    {
        // Lua goes first, then the cached prefabs, assets and bundle data, and only then the
        // singletons' GameObjects. The version is reset to 0 because
        // ClearingLuaAndDataAlsoDropsTheStoredVersion stores 258.
        lua.Destroy();
        PrefabPool.GetInstance().Clear();
        Utilities.clearCache();
        UpdateManager.GetInstance().clearBundle();
        UpdateManager.GetInstance().clearDLC();
        Object.DestroyImmediate(PrefabPool.GetInstance().gameObject);
        Object.DestroyImmediate(GameControl.GetInstance().gameObject);
        Object.DestroyImmediate(DownloadManager.GetInstance().gameObject);
        PkgVersionManager.GetInstance().version.setIntVersion(0);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", oldDataPath);
        // Deleted last, after everything that used the folder is gone. It is recursive because the
        // tests leave nested folders.
        Directory.Delete(dir, true);
    }

    // Runs frames until Lua's global name is set, as the frames of the game would.
    private object WaitForLua(string name)
    {
        // The limit is ten seconds of wall clock, not of game time. Each pass sleeps 5 ms so work
        // outside the frame loop can progress, runs one 0.02 s frame, and then reads the global. A
        // Lua false comes back as a boxed false rather than null, so it ends the wait too. On
        // time-out the result is null.
        DateTime end = DateTime.Now.AddSeconds(10);
        object value = null;
        while (value == null && DateTime.Now < end)
        {
            Thread.Sleep(5);
            Time.RunFrame(0.02f);
            value = lua.DoString("return " + name)[0];
        }
        return value;
    }

    /// <summary>
    /// File.WriteAllText does not create folders, so the parent is made first.
    /// </summary>
    private static void Write(string file, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, text);
    }

    [Fact]
    public void LuaGetsPrefabClonesAndTheDownloadedAssetsFirst()
    {
        string prefabPath = "Effect/Battle/Die/Die_Tank_01";
        GameObject prefab = Resources.Load<GameObject>(prefabPath);
        // Moved off the origin so the two kinds of clone differ: GetPrefabClone puts its clone at
        // zero, while GetPrefabCloneNoChange keeps (1, 2, 3).
        prefab.transform.localPosition = new Vector3(1, 2, 3);
        // Writes downloaded copies under downloadDataPath: a text asset, a texture file and a
        // prefab described as JSON. initBundle then points UpdateManager at the AssetBundles
        // folder they sit in.
        Write(DownloadManager.downloadDataPath + "AssetBundles/config/items.txt", "downloaded");
        Write(DownloadManager.downloadDataPath + "hotupdate/actData/img/icon.png", "png");
        Write(DownloadManager.downloadDataPath + "AssetBundles/UIPrefab/Guide/TimerClock.prefab.json", "{\"children\": [{\"name\": \"Updated\"}]}");
        UpdateManager.GetInstance().initBundle(DownloadManager.downloadDataPath + "AssetBundles/");
        // The Lua folder is the one the Launcher unpacks into.
        Write(LuaUtil.DataPath + "Lua/test/Assets.lua", @"
            local path = 'Effect/Battle/Die/Die_Tank_01'
            local pool = Race.PrefabPool.GetInstance()
            local prefab = pool:GetPrefab(path)
            local clone = pool:GetPrefabClone(path)
            local kept = pool:GetPrefabCloneNoChange(path)
            local removed = pool:RemovePrefab(path)
            return prefab, pool:GetPrefab(path) == prefab, clone, kept, removed, pool:RemovePrefab('none'),
                Race.Utilities.GetTextAsset('config/items.txt').text, Race.Utilities.GetTexture('ui/icon'),
                pool:GetPrefabClone('UIPrefab/Guide/TimerClock')");
        // Declared outside try so the finally block can destroy whatever clones were made before
        // an assertion failed.
        GameObject clone = null, kept = null, clock = null;
        try
        {
            // The chunk returns, in order: the prefab, whether a second GetPrefab gave the same
            // object, the clone, the unchanged clone, the two RemovePrefab results, the text, the
            // texture, and the downloaded TimerClock clone.
            object[] r = lua.DoFile("test.Assets");
            clone = (GameObject)r[2];
            kept = (GameObject)r[3];
            clock = (GameObject)r[8];
            Assert.Same(prefab, r[0]);
            Assert.Equal(true, r[1]);
            Assert.NotSame(prefab, clone);
            Assert.Equal(Vector3.zero, clone.transform.localPosition);
            Assert.Equal(new Vector3(1, 2, 3), kept.transform.localPosition);
            // RemovePrefab answers true for the cached path and false for one that was never
            // loaded.
            Assert.Equal(new object[] { true, false }, new[] { r[4], r[5] });
            Assert.Equal("downloaded", r[6]);
            Texture2D downloaded = (Texture2D)r[7];
            Assert.Equal("icon", downloaded.name);
            // The texture is named icon yet is not the packaged ui/icon texture, so it was built
            // from the downloaded file.
            Assert.NotSame(Resources.Load<Texture2D>("ui/icon"), downloaded);
            // The downloaded prefab, with its own children only.
            Assert.Equal(1, clock.transform.childCount);
            Assert.Equal("Updated", clock.transform.GetChild(0).name);

            // Without the downloaded copy the packaged one is used, once the cache is dropped.
            File.Delete(DownloadManager.downloadDataPath + "hotupdate/actData/img/icon.png");
            lua.DoString("Race.Utilities.clearCache()");
            Assert.Same(Resources.Load<Texture2D>("ui/icon"), Utilities.GetTexture("ui/icon"));
        }
        finally
        {
            // The prefab is the loaded asset that later tests share, so its position goes back to
            // zero whatever happened.
            prefab.transform.localPosition = Vector3.zero;
            Object.DestroyImmediate(clone);
            Object.DestroyImmediate(kept);
            Object.DestroyImmediate(clock);
        }
    }

    [Fact]
    public void LuaKeepsAndClearsFlagsAndSettingsAndLogsToTheServer()
    {
        // The server serves nothing here; it only records what is posted to it.
        string served = Path.Combine(dir, "served");
        Directory.CreateDirectory(served);
        // Saved here and restored in finally, so the log address does not carry over into other
        // tests.
        string oldLogUrl = Environment.GetEnvironmentVariable("LOG_SERVER_URL");
        using (LoopbackServer server = new LoopbackServer(served))
        {
            // logToServer posts to this address, so the request path seen by the server is /log.
            Environment.SetEnvironmentVariable("LOG_SERVER_URL", server.Url + "log");
            try
            {
                // Type 3 comes from LogType.IntToEnum. The setKey and setRenderLevel calls are
                // already in PlayerPrefs.txt in the test's folder when the chunk returns.
                object[] r = lua.DoString(@"
                    local gc = Race.GameControl.GetInstance()
                    local had = gc:isKey('hasPlayCG')
                    gc:setKey('hasPlayCG')
                    gc:setRenderLevel(0)
                    gc:logToServer(Race.GameControl.LogType.IntToEnum(3))
                    return had, gc:isKey('hasPlayCG')");
                Assert.Equal(new object[] { false, true }, r);
                string prefs = File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt"));
                // Each stored value is a tab-separated line ending in its key and value: hasPlayCG
                // as 1, and the render level as the 0 just set.
                Assert.Contains("i\thasPlayCG\t1", prefs);
                Assert.Contains("i\trenderLevel\t0", prefs);

                // The next start: the device default, then the kept choice over it.
                r = lua.DoString(@"
                    local gc = Race.GameControl.GetInstance()
                    gc:defaultRenderLevel()
                    local default = gc.gameRenderLevel
                    gc:setting()
                    gc:clearKey('hasPlayCG')
                    return default, gc.gameRenderLevel, gc:isKey('hasPlayCG')");
                // defaultRenderLevel gives high. setting() then reads the stored 0, which comes
                // back as RenderLevel.low. clearKey makes isKey false again.
                Assert.Equal(new object[] { GameControl.RenderLevel.high, GameControl.RenderLevel.low, false }, r);

                // The post is awaited without running any frames, polling every 5 ms for at most
                // ten seconds.
                DateTime end = DateTime.Now.AddSeconds(10);
                while (server.Posts.Length == 0 && DateTime.Now < end)
                {
                    Thread.Sleep(5);
                }
                // Exactly one post is expected: its path followed by its body, which holds the
                // type number and the device id.
                Assert.Equal(new[] { "/log type=3&device=" + SystemInfo.deviceUniqueIdentifier }, server.Posts);
            }
            finally
            {
                Environment.SetEnvironmentVariable("LOG_SERVER_URL", oldLogUrl);
            }
        }
    }

    [Fact]
    public void LuaDownloadsRenamesHashesAndDeletesAFile()
    {
        string served = Path.Combine(dir, "served");
        // 'tank items' is 10 bytes, the size that getCurDownloaded reports below.
        Write(Path.Combine(served, "update/items.txt"), "tank items");
        string url;
        using (LoopbackServer server = new LoopbackServer(served))
        {
            url = server.Url;
            // The server URL becomes a Lua global and ends in a slash, as the paths appended to it
            // show. dm and file are globals too, and later chunks use them.
            lua.DoString("url = '" + url + "'" + @"
                dm = Download.DownloadManager.GetInstance()
                file = Download.DownloadManager.downloadDataPath .. 'update/items.txt'
                dm:dowload('127.0.0.1:8000/a.txt', true, file .. '.a', function(ok) noScheme = ok end)");
            // A URL with no scheme cannot be fetched: Lua hears false in a later frame, and the next
            // download works.
            Assert.Null(lua.DoString("return noScheme")[0]);
            Assert.Equal(false, WaitForLua("noScheme"));
            lua.DoString(@"
                dm:dowload(url .. 'update/items.txt', true, file .. '.tmp', function(ok, path)
                    got = { ok = ok, path = path, size = dm:getCurDownloaded() }
                end)");
            // Waits on the table itself, since got stays nil until the callback runs.
            WaitForLua("got");
            lua.DoString(@"
                dm:dowload(url .. 'update/none.txt', true, file .. '.none', function(ok, path)
                    missing = { ok = ok, path = path }
                end)");
            // The server lacks this path, so the callback gets false together with the path it was
            // given.
            WaitForLua("missing");
        }
        // The MD5 is taken from the .tmp file before renameFile moves it onto the final name.
        object[] r = lua.DoString(@"
            local md5 = dm:getFileMd5(got.path)
            dm:renameFile(got.path, file)
            return got.ok, got.path, got.size, md5, missing.ok, missing.path");
        string file = DownloadManager.downloadDataPath + "update/items.txt";
        // Lowercase hex of the final file's MD5. The rename keeps the bytes, so this matches the
        // hash Lua took of the .tmp file.
        string md5 = Convert.ToHexString(MD5.HashData(File.ReadAllBytes(file))).ToLowerInvariant();
        // Lua numbers come back as double, hence 10.0. The failed download leaves no .none file
        // behind.
        Assert.Equal(new object[] { true, file + ".tmp", 10.0, md5, false, file + ".none" }, r);
        Assert.Equal("tank items", File.ReadAllText(file));
        Assert.False(File.Exists(file + ".tmp"));
        Assert.False(File.Exists(file + ".none"));
        lua.DoString("dm:deleteFile(file)");
        Assert.False(File.Exists(file));

        // The server is gone: the connection fails and Lua hears so.
        lua.DoString("dm:dowload(url .. 'update/items.txt', true, file, function(ok) refused = { ok = ok } end)");
        // This runs after the using block, so url still names the server that has been disposed.
        WaitForLua("refused");
        Assert.Equal(false, lua.DoString("return refused.ok")[0]);
        // A refused download creates no file at its target path.
        Assert.False(File.Exists(file));
    }

    [Fact]
    public void ClearingLuaAndDataAlsoDropsTheStoredVersion()
    {
        // Empty files are enough, because only the existence of the Lua and data folders is
        // checked.
        Write(LuaUtil.DataPath + "Lua/app/AppMain.lua", "");
        Write(LuaUtil.DataPath + "data/unit.txt", "");
        object[] r = lua.DoString(@"
            local dm = Download.DownloadManager.GetInstance()
            dm:modifyIntVersion(258)
            local stored = dm:getVersion()
            dm:clearLuaAndDataCache()
            return stored, dm:getVersion()");
        // getVersion answers as a string: 258 before the clear and 0 after it, and the clear also
        // deletes the version file.
        Assert.Equal(new object[] { "258", "0" }, r);
        Assert.False(Directory.Exists(LuaUtil.DataPath + "Lua"));
        Assert.False(Directory.Exists(LuaUtil.DataPath + "data"));
        Assert.False(File.Exists(PkgVersionManager.versionPath));

        // A stored version reads back from its 4 bytes, most significant first.
        lua.DoString("Download.DownloadManager.GetInstance():modifyVersion('258')");
        // 258 is 1 × 256 + 2, so its four bytes are 0, 0, 1, 2.
        Assert.Equal(new byte[] { 0, 0, 1, 2 }, File.ReadAllBytes(PkgVersionManager.versionPath));
        // readVersion reloads the number from that file.
        PkgVersionManager.GetInstance().readVersion();
        Assert.Equal(258, PkgVersionManager.GetInstance().version.getVersionInt());
    }
}
