using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using LuaInterface;
using Notifications;
using Race;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The start as the example runs it: the boot scene SceneLoad holds a GameObject with
// Race.Launcher, which reads the packaged data under the program's StreamingAssets and starts the
// packaged Lua. Each test has its own persistent data folder and begins as a fresh process does.
public class StartTests : IDisposable
{
    /// <summary>
    /// The GUID in "N" form gives each test instance a folder of its own; Dispose deletes it
    /// recursively.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Kept so Dispose can put the variable back; if it was unset this is null, and setting null
    /// removes the variable again.
    /// </summary>
    private readonly string oldDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
    private readonly TextWriter stdout = Console.Out;
    /// <summary>
    /// Console output goes here; Logged searches all of it, so tests clear the builder when only
    /// later output should count.
    /// </summary>
    private readonly StringWriter log = new StringWriter();

    public StartTests()
    {
        // Set before FreshProcess and any scene load, so the unpacked files land under dir, where
        // Assets looks for them.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
        Console.SetOut(log);
        FreshProcess();
    }

    public void Dispose()
    {
        // Teardown runs while output is still captured and the variable still points at dir; the
        // folder is deleted last.
        Quit();
        // The notification singleton and the scheduled list are static, so they are emptied here
        // to keep them from reaching the next test.
        NotificationManager.Instance().Dispose();
        DeviceNotifications.scheduled.Clear();
        Console.SetOut(stdout);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", oldDataPath);
        Directory.Delete(dir, true);
    }

    // The Launcher's statics as a new process has them, and the host's boot scene.
    private void FreshProcess()
    {
        // The statics outlive the destroyed Launcher. Resetting them lets a second FreshProcess
        // within one test start from the same flags as the first.
        Launcher.isLauncher = false;
        Launcher.isRestart = false;
        Launcher.isLoadSdk = false;
        Launcher.isLoadView = false;
        // Paired with the removal in Quit: each FreshProcess needs a Quit before the next one, or
        // each SceneLoad would get one Launcher per handler.
        SceneManager.sceneLoaded += MakeScene;
    }

    private static void MakeScene(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "SceneLoad")
        {
            // luaScene is set in the same call that adds the component, before any frame runs the
            // Launcher.
            new GameObject("Launcher").AddComponent<Launcher>().luaScene = "SceneLogin";
        }
    }

    // What the end of the process takes: the kept objects, Lua and its listeners, then the rest of
    // the scene.
    private void Quit()
    {
        if (Launcher.Instance != null)
        {
            Object.DestroyImmediate(Launcher.Instance.gameObject);
        }
        // These named objects are kept across scene loads, so loading another scene would not
        // remove them.
        foreach (string kept in new[] { "__sdk", "__luaErrorView", "LuaGameObject" })
        {
            Object.DestroyImmediate(GameObject.Find(kept));
        }
        Object.DestroyImmediate(GameControl.GetInstance().gameObject);
        Object.DestroyImmediate(PrefabPool.GetInstance().gameObject);
        Object.DestroyImmediate(Download.DownloadManager.GetInstance().gameObject);
        Object.DestroyImmediate(GameManager.GetInstance().gameObject);
        if (LuaScriptMgr.Instance != null)
        {
            LuaScriptMgr.Instance.Destroy();
        }
        // Listeners registered from this Lua state are cleared, so no later broadcast calls into
        // it.
        JWBroadcasrManager.GetInstance().Clear();
        SceneManager.sceneLoaded -= MakeScene;
        // Loading the empty "Quit" scene and running one frame removes whatever else the scene
        // still holds.
        SceneManager.LoadScene("Quit");
        Time.RunFrame(1 / 30f);
    }

    // Runs frames of 1/30 s until done, at most max of them; the frames it took.
    private static int RunUntil(Func<bool> done, int max = 300)
    {
        // The count starts at 1 and done is checked only after each frame, so a condition that is
        // already true still costs one frame; 300 frames are 10 s of game time.
        for (int frame = 1; frame <= max; frame++)
        {
            Time.RunFrame(1 / 30f);
            if (done()) return frame;
        }
        throw new TimeoutException("not done after " + max + " frames");
    }

    private bool Logged(string text)
    {
        return log.ToString().Contains(text);
    }

    private int Boot()
    {
        SceneManager.LoadScene("SceneLoad");
        // Waits for the full line with the scene name, not just "CommonService.Start"; returns the
        // frames taken.
        return RunUntil(() => Logged("CommonService.Start scene=SceneLogin"));
    }

    // A part of the boot loading view, if it is up.
    private static GameObject View(string path)
    {
        GameObject view = GameObject.Find("ViewSceneLoading(Clone)");
        // Null only when the whole view is gone; a missing child under a present view makes
        // Transform.Find return null and .gameObject throw.
        return view == null ? null : view.transform.Find(path).gameObject;
    }

    private static object Lua(string expression)
    {
        // The "return " prefix makes the expression's value the first result; Lua numbers come
        // back as double, hence the casts in the tests.
        return LuaScriptMgr.Instance.DoString("return " + expression)[0];
    }

    private string Assets(string path)
    {
        return Path.Combine(dir, "download", "Assets", path);
    }

    [Fact]
    public void FirstStartShowsTheLogosUnpacksThePackageAndStartsLua()
    {
        List<string> screens = new List<string>();
        SceneManager.LoadScene("SceneLoad");
        Time.RunFrame(1 / 30f);
        GameObject logo = View("Logo"), teamLogo = View("LogoTeam");
        // The last words of the bar are set in the frame that takes the view away.
        UILabel progress = View("Loading/LabelProgress").GetComponent<UILabel>();
        // Each distinct screen is recorded once, in first-seen order, and empty label text is
        // skipped. Twenty frames at "(20%)" therefore add one entry.
        RunUntil(() =>
        {
            string screen = logo.activeSelf ? "Logo" : teamLogo.activeSelf ? "LogoTeam" : progress.text;
            if (screen != "" && !screens.Contains(screen)) screens.Add(screen);
            return Logged("CommonService.Start");
        });

        Assert.Equal(new[] { "Logo", "LogoTeam", "首次進入遊戲加載資源中...(0%)", "首次進入遊戲加載資源中...(20%)",
            "首次進入遊戲加載資源中...(100%)" }, screens);
        Assert.True(File.Exists(Assets("Lua.upk")) && File.Exists(Assets("data.upk")) && File.Exists(Assets("files.txt")));
        Assert.True(File.Exists(Assets("Lua/app/AppMain.lua")) && File.Exists(Assets("data/README.txt")));
        Assert.Equal(new byte[] { 0, 0, 0, 1 }, File.ReadAllBytes(Assets("version")));
        Assert.NotNull(GameObject.Find("__sdk"));
        Assert.Null(GameObject.Find("ViewSceneLoading(Clone)"));
        string[] lines = log.ToString().Split('\n');
        int init = Array.FindIndex(lines, l => l.StartsWith("CommonService.Init sdk="));
        // The Init line must be directly followed by the Start line: the SDK is set up before Lua
        // starts.
        Assert.True(init >= 0 && lines[init + 1].StartsWith("CommonService.Start scene=SceneLogin"));

        // Lua counts its own frames; ten frames adding exactly 10 shows its update runs once per
        // frame.
        double frames = (double)Lua("CommonService.frames");
        for (int i = 0; i < 10; i++) Time.RunFrame(1 / 30f);
        Assert.Equal(frames + 10, (double)Lua("CommonService.frames"));
    }

    [Fact]
    public void SecondStartWithTheSamePackageUnpacksNothing()
    {
        Boot();
        // The marker is not in the package; finding it after the second boot shows the Lua folder
        // was neither rewritten nor cleared.
        File.WriteAllText(Assets("Lua/mark.txt"), "kept");
        Quit();
        log.GetStringBuilder().Clear();

        FreshProcess();
        Boot();

        Assert.Contains("versionInt = 1", log.ToString());
        // loadLuaEnd is logged by the clear-and-unpack path (see the broken-package test), so its
        // absence means nothing was unpacked.
        Assert.DoesNotContain("loadLuaEnd", log.ToString());
        Assert.True(File.Exists(Assets("Lua/mark.txt")));
    }

    [Fact]
    public void BrokenPackageShowsTheUpdateErrorWhoseButtonsRestartOrClearAndUnpackAgain()
    {
        Boot();
        // A syntax error in AppMain breaks the start of Lua while the version stays the same.
        File.WriteAllText(Assets("Lua/app/AppMain.lua"), "CommonService = (");
        Quit();
        log.GetStringBuilder().Clear();
        FreshProcess();
        SceneManager.LoadScene("SceneLoad");
        // View is null once the loading view is gone, hence the check before activeSelf.
        Func<bool> errorShown = () => View("Error") != null && View("Error").activeSelf;

        RunUntil(errorShown);
        Assert.True(View("Notice").activeSelf);
        // Runs the button's onClick delegates directly, as a tap would.
        EventDelegate.Execute(View("Error/BtnCancel").GetComponent<UIButton>().onClick);
        RunUntil(errorShown);
        // Splitting on the text gives 3 parts when it occurs twice: one start before Cancel and
        // one after, so Cancel started again.
        Assert.Equal(3, log.ToString().Split("versionInt = 1").Length);
        Assert.False(Logged("CommonService.Start"));
        // Clear unpacks again, which restores the good AppMain.lua, so Lua now starts.
        EventDelegate.Execute(View("Error/BtnClear").GetComponent<UIButton>().onClick);
        RunUntil(() => Logged("CommonService.Start scene=SceneLogin"));

        Assert.Contains("loadLuaEnd", log.ToString());
        Assert.Null(GameObject.Find("ViewSceneLoading(Clone)"));
    }

    [Fact]
    public void RestartFromLuaStartsAFreshLuaAndKeepsTheSdkAndErrorView()
    {
        Boot();
        LuaScriptMgr first = LuaScriptMgr.Instance;
        GameObject sdk = GameObject.Find("__sdk");
        GameObject errorView = GameObject.Find("__luaErrorView");
        log.GetStringBuilder().Clear();

        // A global set in the old state; reading it as null afterwards shows the new state is
        // fresh.
        first.DoString("left = 'old Lua'; Race.GameManager.GetInstance():restartGame('SceneLoad')");
        RunUntil(() => Logged("CommonService.Start scene=SceneLogin"));

        Assert.Contains("CommonService.OnDestroy", log.ToString());
        Assert.NotSame(first, LuaScriptMgr.Instance);
        Assert.Null(Lua("left"));
        // Identity checks show both kept objects survived the restart rather than being rebuilt.
        Assert.True(sdk == GameObject.Find("__sdk") && sdk != null);
        Assert.True(errorView == GameObject.Find("__luaErrorView") && errorView != null);
    }

    [Fact]
    public void SceneChangeFromLuaShowsTheLoadingViewAndCallsBackInOrder()
    {
        Boot();
        LuaScriptMgr.Instance.DoString(@"
            calls = {}
            local function stage(name) return function(scene) calls[#calls + 1] = name .. ' ' .. scene end end
            local gm = Race.GameManager.GetInstance()
            gm:SetLoadSceneDelegate(stage('begin'), stage('willSwitch'), stage('didSwitch'), stage('finish'))
            gm:LoadSceneByName('SceneMain')");
        // Found with no frame run, so the view opens within the LoadSceneByName call.
        GameObject view = GameObject.Find("ViewLoadingRecommend");
        UIProgressBar bar = view.transform.Find("ControlProgressBar").GetComponent<UIProgressBar>();

        Assert.Equal("小提示：載入中", view.transform.Find("LabelTip").GetComponent<UILabel>().text);
        Assert.Contains("CommonService.onOpenSceneLoadingView", log.ToString());
        Assert.Equal(0.11f, bar.value, 3);
        RunUntil(() => LuaScriptMgr.Instance.GetLuaTable("calls").ToArray<string>().Length == 4);
        Assert.Equal(new[] { "begin SceneMain", "willSwitch SceneMain", "didSwitch SceneMain", "finish SceneMain" },
            LuaScriptMgr.Instance.GetLuaTable("calls").ToArray<string>());
        Assert.Equal(1f, bar.value, 3);
        Assert.Equal("正在加載...100%", view.transform.Find("LabelProgress").GetComponent<UILabel>().text);
        // Unity's == reports a destroyed object as null; the view must be gone within 5 frames.
        RunUntil(() => view == null, 5);
    }

    [Fact]
    public void PauseResumeAndFocusReachLua()
    {
        Boot();
        NotificationManager.Instance().registerNotification(1, "title", "content", 60, false, 0);

        MonoBehaviour.Broadcast("OnApplicationPause", true);
        // \r is removed so the two lines match as adjacent; the notification line comes before
        // Lua's pause line.
        Assert.Contains("pushLocalNotificationBroadcast: no notifications to schedule\n" +
            "CommonService.OnApplicationPause true", log.ToString().Replace("\r", ""));
        // Pausing hands the one registered notification to the device; resuming clears it.
        Assert.Single(DeviceNotifications.scheduled);
        MonoBehaviour.Broadcast("OnApplicationPause", false);
        Assert.Empty(DeviceNotifications.scheduled);
        Assert.Contains("CommonService.OnApplicationPause false", log.ToString());
        MonoBehaviour.Broadcast("OnApplicationFocus", false);
        Assert.Contains("CommonService.OnApplicationFocus false", log.ToString());
    }

    [Fact]
    public void PauseHandsTheListenersATableOfTheGamesLua()
    {
        SceneManager.LoadScene("SceneLoad");
        Time.RunFrame(1 / 30f);
        // Pause and resume arrive before Lua exists; the boot must still finish.
        MonoBehaviour.Broadcast("OnApplicationPause", true);
        MonoBehaviour.Broadcast("OnApplicationPause", false);
        RunUntil(() => Logged("CommonService.Start scene=SceneLogin"));
        LuaScriptMgr.Instance.DoString("Race.JWBroadcasrManager.GetInstance():addListener(" +
            "'pushLocalNotificationBroadcast', function(t) t.seen = true; paused = t end)");

        MonoBehaviour.Broadcast("OnApplicationPause", true);
        // The field the listener wrote into t is read back through the global, so the listener got
        // a Lua table.
        Assert.Equal(true, Lua("paused.seen"));
    }

    [Fact]
    public void ShowLuaVarReadsALuaValue()
    {
        // A standalone Lua state, with no boot scene or Launcher.
        LuaScriptMgr lua = new LuaScriptMgr();
        lua.Start();
        lua.DoString("AIMain = { isOpen = true }; Other = { isOpen = 1 }");

        Assert.True(ShowLuaVar.getLuaValue("AIMain", "isOpen"));
        // A number 1 reads as false, so only a Lua boolean true counts.
        Assert.False(ShowLuaVar.getLuaValue("Other", "isOpen"));
    }
}
