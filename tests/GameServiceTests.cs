using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using Notifications;
using Race;
using UnityEngine;
using Xunit;

// The game's services as Lua drives them through their wraps: files, broadcasts, time calls, local
// notifications and sound.
public class GameServiceTests
{
    [Fact]
    public void LuaReadsAndWritesFilesThroughFileUtils()
    {
        // A fresh directory per run, named from a new Guid, so repeated or parallel runs do not
        // share files.
        string dir = Path.Combine(Path.GetTempPath(), "files-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // A real archive with one entry, a.txt, holding "zipped". The writer and archive are
        // disposed before Lua runs, so the file is complete when UnZipFile reads it.
        using (ZipArchive zip = ZipFile.Open(Path.Combine(dir, "pack.zip"), ZipArchiveMode.Create))
        using (StreamWriter w = new StreamWriter(zip.CreateEntry("a.txt").Open()))
        {
            w.Write("zipped");
        }
        LuaScriptMgr lua = new LuaScriptMgr();
        lua.Start();
        try
        {
            object[] r = lua.DoString("local dir = '" + dir + "'" + @"
                local F = Renvonor.FileUtils
                F.CreateFile(dir, 'log.txt', 'first')
                F.CreateFile(dir, 'log.txt', 'second')
                local lines = F.LoadFileLinesToList(dir, 'log.txt')
                F.DeleteFile(dir, 'log.txt')
                F.SaveDataToFile({104, 105}, dir .. '/sub/hi.txt')
                local found, bytes = F.TryGetFileBytes(dir .. '/sub/hi.txt', nil)
                local missing = F.TryGetFileBytes(dir .. '/none', nil)
                local text = F.getFileText(dir .. '/sub/hi.txt')
                local unzipped = F.UnZipFile(dir .. '/pack.zip')
                F.ClearDirectory(dir)
                return lines, found, bytes, missing, text, unzipped, F.GetFileName('ui/act/icon.png')
            ");
            // CreateFile on the same name twice keeps both texts as separate lines, so it adds to
            // the file rather than replacing it.
            Assert.Equal(new ArrayList { "first", "second" }, (ArrayList)r[0]);
            Assert.Equal(true, r[1]);
            Assert.Equal(new byte[] { 104, 105 }, (byte[])r[2]);
            Assert.Equal(false, r[3]);
            // TryGetFileBytes returns a found flag first, and the missing path yields false. The
            // saved bytes 104 and 105 read back as the text "hi", and UnZipFile returns the single
            // entry's contents as bytes.
            Assert.Equal("hi", r[4]);
            Assert.Equal("zipped", System.Text.Encoding.UTF8.GetString((byte[])r[5]));
            // GetFileName keeps the directory part and drops only the extension.
            Assert.Equal("ui/act/icon", r[6]);
            // ClearDirectory removed the sub folder and the zip but left the directory itself.
            Assert.True(Directory.Exists(dir));
            Assert.Empty(Directory.GetFileSystemEntries(dir));
        }
        finally
        {
            lua.Destroy();
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void BroadcastReachesTheLuaListenerOfItsName()
    {
        LuaScriptMgr lua = new LuaScriptMgr();
        lua.Start();
        try
        {
            lua.DoString(@"
                local mgr = Race.JWBroadcasrManager.GetInstance()
                mgr:addListener('pushLocalNotificationBroadcast', function(t) got = t.msg end)
                mgr:addListener('other', function(t) other = true end)
                payload = { msg = 'hello' }
            ");
            // The payload is the Lua global table fetched from C#. The listener under the other
            // name does not run, so other stays nil and comes back as null.
            JWBroadcasrManager.GetInstance().Broadcast("pushLocalNotificationBroadcast", lua.GetLuaTable("payload"));
            object[] r = lua.DoString("return got, other");
            Assert.Equal("hello", r[0]);
            Assert.Null(r[1]);
        }
        finally
        {
            JWBroadcasrManager.GetInstance().Clear();
            lua.Destroy();
        }
    }

    [Fact]
    public void LuaSchedulesCancelsAndClearsLocalNotifications()
    {
        LuaScriptMgr lua = new LuaScriptMgr();
        lua.Start();
        try
        {
            DateTime at = new DateTime(2030, 1, 2, 20, 0, 0);
            lua.DoString(@"
                function schedule(at)
                    local nm = NotificationManager.Instance()
                    nm:registerNF(1, 'Arena', 'The arena opens', at, false, 0)
                    nm:registerNotification(2, 'Fuel', 'Your tanks are refuelled', 3600, true, 86400)
                    nm:registerNotification(3, 'Daily', 'Daily reward', 60, false, 0)
                    nm:Unregister(3)
                end
            ");
            // schedule is called by hand because its argument is a C# DateTime. The call is opened
            // with BeginPCall, the value is pushed as an object, PCall runs it and reports
            // success, and EndPCall closes it on the same top.
            LuaInterface.LuaFunction schedule = lua.GetLuaFunction("schedule");
            int top = schedule.BeginPCall();
            LuaScriptMgr.PushObject(schedule.GetLuaState(), at);
            Assert.True(schedule.PCall(top, 1));
            schedule.EndPCall(top);

            // Notification 3 was registered and then unregistered, so only ids 1 and 2 remain.
            Assert.Equal(new[] { 1, 2 }, DeviceNotifications.scheduled.Keys);
            Assert.Equal(at, DeviceNotifications.scheduled[1].triggerTime);
            DeviceNotifications.Entry fuel = DeviceNotifications.scheduled[2];
            Assert.Equal("Your tanks are refuelled", fuel.content);
            Assert.True(fuel.repeat);
            Assert.Equal(86400, fuel.cricleTime);
            // The 3600 is a delay from now in seconds. The 3500 lower bound leaves 100 s of slack
            // for the time spent between scheduling and this check.
            Assert.InRange((fuel.triggerTime - DateTime.Now).TotalSeconds, 3500, 3600);

            lua.DoString("NotificationManager.Instance():ClearAll()");
            Assert.Empty(DeviceNotifications.scheduled);
        }
        finally
        {
            NotificationManager.Instance().Dispose();
            DeviceNotifications.scheduled.Clear();
            lua.Destroy();
        }
    }

    [Fact]
    public void TimeCallRunsTheLuaFunctionAfterItsDelay()
    {
        LuaScriptMgr lua = new LuaScriptMgr();
        lua.Start();
        LuaGameObject.Create();
        GameObject luaGameObject = GameObject.Find("LuaGameObject");
        try
        {
            lua.DoString(@"local tc = UnityEngine.GameObject.Find('LuaGameObject'):GetComponent('JWTimeCall')
                tc:addTimeCall(function(t) fired = t.n end, 0.5, { n = 7 })");

            // The delay is 0.5 s. After two 0.2 s frames (0.4 s) the function has not run. The
            // third frame (0.6 s) runs it with the table passed at registration, so fired becomes
            // 7.
            Time.RunFrame(0.2f);
            Time.RunFrame(0.2f);
            Assert.Null(lua.DoString("return fired")[0]);
            Time.RunFrame(0.2f);
            Assert.Equal(7.0, Convert.ToDouble(lua.DoString("return fired")[0]));
        }
        finally
        {
            UnityEngine.Object.DestroyImmediate(luaGameObject);
            lua.Destroy();
        }
    }

    [Fact]
    public void LuaTurnsMusicOffAndOnAndStopsASound()
    {
        LuaScriptMgr lua = new LuaScriptMgr();
        lua.Start();
        JWSoundManager sound = JWSoundManager.GetInstance();
        try
        {
            lua.DoString(@"
                local s = JWSoundManager.GetInstance()
                s:PlayMusicWithPath('Sound/bgm_main')
                s:setPlayMusic(false)
                id = s:getId()
                s:PlaySound(id, nil, true)
            ");
            AudioSource music = sound.GetComponent<AudioSource>();
            Assert.Equal("bgm_main", music.clip.name);
            Assert.False(music.isPlaying);
            // The id is a global set by the earlier chunk; it comes back as a Lua number and is
            // narrowed to long for getSoundObj.
            long id = (long)Convert.ToDouble(lua.DoString("return id")[0]);
            AudioSource effect = sound.getSoundObj(id).GetComponent<AudioSource>();
            Assert.True(effect.isPlaying);

            // setPlayMusic(true) restarts the same music AudioSource, and StopSound stops the
            // effect with that id.
            lua.DoString("local s = JWSoundManager.GetInstance() s:setPlayMusic(true) s:StopSound(id)");
            Assert.True(music.isPlaying);
            Assert.False(effect.isPlaying);
        }
        finally
        {
            UnityEngine.Object.DestroyImmediate(sound.gameObject);
            lua.Destroy();
        }
    }
}
