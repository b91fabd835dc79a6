/*
 * Boots the game: it shows the splash logos, then copies the Lua scripts and data tables shipped
 * with the app into a writable folder when the shipped package is newer than what is already
 * there. It then sets up the channel SDK, crash reporting and install tracking once per process,
 * loads the Lua entry script, and hands Unity's frame and lifecycle callbacks to Lua functions.
 * Start is one coroutine that runs the whole launch; it starts OnExtractOrUpdateResource and waits
 * on isLoading, which that coroutine clears only at its end. Extraction progress goes to the
 * loading view on a 0 to 100 scale: 40 for copying files, 30 for the Lua archive and 30 for the
 * data archive. Once Lua is running, the launch either plays an intro video or calls
 * CommonService.Start at once, and the loading view is torn down after that call.
 */
namespace Race
{
    using LuaInterface;
    using System;
    using System.Collections;
    using System.IO;
    using UnityEngine;
    using YZL.Compress.Info;
    using YZL.Compress.UPK;

    /// <summary>
    /// Persists across scene loads. Once a Launcher has finished Start, the static isLauncher is
    /// set, so a later Launcher skips the setup in Awake and destroys itself in Start.
    /// </summary>
    public class Launcher : MonoBehaviour
    {
        public static Race.Launcher Instance = null;
        private const string BuglyAppIDForiOS = "YOUR_BUGLY_IOS_APP_ID";
        private const string BuglyAppIDForAndroid = "YOUR_BUGLY_ANDROID_APP_ID";
        private const string AppsFlyerDevKey = "YOUR_APPSFLYER_DEV_KEY";
        private const string AppsFlyerAppID = "YOUR_APPSFLYER_APP_ID";
        /// <summary>
        /// Static flags outlive any single Launcher. isRestart suppresses the intro video, and
        /// isLauncher is set at the end of Start.
        /// </summary>
        public static bool isRestart = false;
        public static bool isLauncher = false;
        public static bool isLoadView = false;
        /// <summary>
        /// isLoadView and isLoadSdk guard creation of persistent objects, so a second launch in the
        /// same process does not add another SDK or error view.
        /// </summary>
        public static bool isLoadSdk = false;
        /// <summary>
        /// Passed as the only argument to CommonService.Start.
        /// </summary>
        public string luaScene = string.Empty;
        /// <summary>
        /// When set, the Lua script "Debugger" runs right after the Lua state starts and before
        /// app.AppMain.
        /// </summary>
        public bool isDebugLua = false;
        /// <summary>
        /// When set and no video plays, onExtractEnd neither starts the Lua service nor removes the
        /// loading view.
        /// </summary>
        public bool isBattle = false;
        /// <summary>
        /// Defaults to true. It is cleared on desktop when skipping is allowed, on restart, or when
        /// Lua reports AIMain.isOpen.
        /// </summary>
        private bool isPlayCG = true;
        /// <summary>
        /// Start polls this every frame; only the last step of OnExtractOrUpdateResource clears it.
        /// </summary>
        private bool isLoading = true;
        /// <summary>
        /// Decides whether the video's Texture button gets a click handler that skips to the game.
        /// </summary>
        private bool isCanJump = false;
        private bool isEnter = false;
        /// <summary>
        /// Each flag is set before its archive is unpacked and cleared by the matching progress
        /// callback when now reaches all. The coroutine polls it every 0.1 s.
        /// </summary>
        private bool isLoadingLua = false;
        private bool isLoadingXD = false;
        private LoadingView loadingView;
        /// <summary>
        /// These stay null until initLuaService looks them up, so Update and FixedUpdate do nothing
        /// during the launch.
        /// </summary>
        private LuaFunction updateFunc;
        private LuaFunction fixedUpdateFunc;
        private LuaFunction onDestroyFunc;
        /// <summary>
        /// True once app.AppMain ran without throwing. It gates startLuaService and the forwarding
        /// of focus and pause events to Lua.
        /// </summary>
        private bool isLuaInit;
        /// <summary>
        /// The video instance. onCGVideoFirstFrameReady reads it to find the skip button, and it is
        /// cleared when the launch moves on.
        /// </summary>
        private GameObject movie;

        /// <summary>
        /// Caps the frame rate at 30. The loading view is only built when no Launcher has finished,
        /// so a later duplicate keeps a null loadingView.
        /// </summary>
        public void Awake()
        {
            Instance = this;
            UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
            Application.targetFrameRate = 30;
            if (!isLauncher)
            {
                GameControl.GetInstance().defaultRenderLevel();
                GameControl.GetInstance().setting();
                GameControl.GetInstance().init();
                GameObject loadingObj = new GameObject("loading");
                this.loadingView = loadingObj.AddComponent<LoadingView>();
            }
        }

        /// <summary>
        /// The splash waits are 0.1 s, then the logo, 1.5 s, then the team logo, then 0.5 s plus
        /// the end of a frame. That is about 2.1 s before any disk work.
        /// </summary>
        private IEnumerator Start()
        {
            if (isLauncher)
            {
                UnityEngine.Object.Destroy(base.gameObject);
                yield break;
            }
            yield return new WaitForSeconds(0.1f);
            if (this.loadingView != null)
            {
                this.loadingView.showLogo();
            }
            yield return new WaitForSeconds(1.5f);
            if (this.loadingView != null)
            {
                this.loadingView.showTeamLogo();
            }
            yield return new WaitForSeconds(0.5f);
            yield return new WaitForEndOfFrame();
            // Lua scripts are searched for in this folder, so it must exist before extraction
            // writes into it.
            if (!Directory.Exists(LuaUtil.DataPath))
            {
                Directory.CreateDirectory(LuaUtil.DataPath);
            }
            // Pools, caches, bundles and DLC are cleared before initBundle, so a relaunch in the
            // same process does not keep assets from the previous run.
            PrefabPool.GetInstance().Clear();
            Utilities.clearCache();
            UpdateManager.GetInstance().clearBundle();
            UpdateManager.GetInstance().clearDLC();
            Resources.UnloadUnusedAssets();
            UpdateManager.GetInstance().initBundle(Download.DownloadManager.downloadDataPath + "AssetBundles/");
            this.isCanJump = GameControl.GetInstance().isKey("hasPlayCG");
            GameControl.GetInstance().setKey("hasPlayCG");
            this.isCanJump = true;
            // On desktop the video plays only when skipping is not allowed. On mobile the default
            // of true stands unless restart or Lua clears it.
            if (!Application.isMobilePlatform)
            {
                this.isPlayCG = !this.isCanJump;
            }
            if (isRestart)
            {
                this.isPlayCG = false;
            }
            Debugger.Log("lua search path ==> {0}", new object[] { LuaUtil.DataPath });
            Debugger.Log("data path ==> {0}", new object[] { Application.persistentDataPath });
            yield return null;
            // Starts the extraction coroutine; the loop below holds Start until it finishes.
            this.LoadLuaAndXdFile();
            while (this.isLoading)
            {
                yield return null;
            }
            // The version is read again because extraction may have rewritten it.
            PkgVersionManager.GetInstance().readVersion();
            if (!isLoadSdk)
            {
                isLoadSdk = true;
                GameObject sdk = new GameObject("__sdk");
                UnityEngine.Object.DontDestroyOnLoad(sdk);
                SdkBase.loadAppInfo();
                // Logging is off by default; only the fallback branch turns it back on, and only
                // in the editor.
                Debugger.isOpenLog = false;
                // Each listed channel puts its SDK component into SdkBase.instance, which
                // initLuaService later passes to CommonService.Init. The final else branch does
                // not assign SdkBase.instance here.
                if (SdkBase.channel == (int)SdkBase.ChannelId.IOS_APPLE)
                {
                    SdkBase.instance = sdk.AddComponent<SdkForApple>();
                }
                else if (SdkBase.channel == (int)SdkBase.ChannelId.IOS_DALVIDEX)
                {
                    SdkBase.instance = sdk.AddComponent<ConnectToiOS>();
                }
                else if (SdkBase.channel == (int)SdkBase.ChannelId.DALVIDEX_ANDROID)
                {
                    SdkBase.instance = sdk.AddComponent<SDKForAlyNew>();
                }
                else if (SdkBase.channel == 2)
                {
                    SdkBase.instance = sdk.AddComponent<ConnectToAndroid>();
                }
                else if (SdkBase.channel == (int)SdkBase.ChannelId.Quick)
                {
                    // The Quick channel gets a second component alongside its SDK.
                    SdkBase.instance = sdk.AddComponent<SdkForQuick>();
                    sdk.AddComponent<QuickSdkHandle>();
                }
                else if (SdkBase.channel == (int)SdkBase.ChannelId.FANTI_MYCARD)
                {
                    SdkBase.instance = sdk.AddComponent<SDKForOffical>();
                }
                else if (SdkBase.channel == (int)SdkBase.ChannelId.FANTI_GOOGLE_PLAY)
                {
                    SdkBase.instance = sdk.AddComponent<SDKForGooglePlay>();
                }
                else if (SdkBase.channel == (int)SdkBase.ChannelId.FANTI_IOS)
                {
                    SdkBase.instance = sdk.AddComponent<SdkForApple>();
                }
                else
                {
                    if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        sdk.AddComponent<ConnectToiOS>();
                    }
                    Debugger.isOpenLog = false;
                    if (Application.isEditor)
                    {
                        Debugger.isOpenLog = true;
                    }
                }
                // Crash reporting and tracking start once, in the same guarded block as the SDK.
                this.initBugly();
                this.initAppsFlyer();
            }
            // The Lua error view is created once and kept across scene loads.
            if (!isLoadView)
            {
                isLoadView = true;
                GameObject luaErrorView = new GameObject("__luaErrorView");
                UnityEngine.Object.DontDestroyOnLoad(luaErrorView);
                luaErrorView.AddComponent<LuaErrorView>();
            }
            // A Lua state left from an earlier launch is destroyed first, so only one state is
            // live when the new one starts.
            if (LuaScriptMgr.Instance != null)
            {
                LuaScriptMgr.Instance.Destroy();
            }
            LuaScriptMgr lua = new LuaScriptMgr();
            lua.Start();
            if (this.isDebugLua)
            {
                lua.DoFile("Debugger");
            }
            LuaGameObject.Create();
            // If Lua fails to initialise, onExtractEnd is skipped. The loading view then keeps
            // showing the update error and the game does not start.
            if (this.initLuaService())
            {
                this.onExtractEnd();
            }
            // Set whether or not Lua initialised, so any later Launcher destroys itself.
            isLauncher = true;
        }

        /// <summary>
        /// BeginPCall records the Lua stack top, PCall calls with 0 arguments, and EndPCall
        /// restores the top so no values build up from frame to frame.
        /// </summary>
        public void Update()
        {
            if (this.updateFunc != null)
            {
                int oldTop = this.updateFunc.BeginPCall();
                this.updateFunc.PCall(oldTop, 0);
                this.updateFunc.EndPCall(oldTop);
            }
        }

        public void FixedUpdate()
        {
            if (this.fixedUpdateFunc != null)
            {
                int nOldTop = this.fixedUpdateFunc.BeginPCall();
                this.fixedUpdateFunc.PCall(nOldTop, 0);
                this.fixedUpdateFunc.EndPCall(nOldTop);
            }
        }

        /// <summary>
        /// Lua's OnDestroy runs first, then the references are dropped so this component makes no
        /// further calls into Lua.
        /// </summary>
        public void OnDestroy()
        {
            if (this.onDestroyFunc != null)
            {
                int nOldTop = this.onDestroyFunc.BeginPCall();
                this.onDestroyFunc.PCall(nOldTop, 0);
                this.onDestroyFunc.EndPCall(nOldTop);
            }
            this.updateFunc = null;
            this.fixedUpdateFunc = null;
            this.onDestroyFunc = null;
        }

        /// <summary>
        /// Focus changes are forwarded only after Lua has initialised. If Lua defines no
        /// CommonService.OnApplicationFocus, the event is ignored.
        /// </summary>
        private void OnApplicationFocus(bool focusStatus)
        {
            LuaScriptMgr instance = LuaScriptMgr.Instance;
            if ((instance != null) && this.isLuaInit)
            {
                LuaFunction luaFunction = LuaScriptMgr.Instance.GetLuaFunction("CommonService.OnApplicationFocus");
                if (luaFunction != null)
                {
                    int oldTop = luaFunction.BeginPCall();
                    LuaScriptMgr.Push(luaFunction.GetLuaState(), focusStatus);
                    luaFunction.PCall(oldTop, 1);
                    luaFunction.EndPCall(oldTop);
                }
            }
        }

        /// <summary>
        /// Going to the background broadcasts a request for local notifications, and coming back
        /// clears all of them. Either way the event is then passed to Lua.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                // The table is made in the game's Lua state; before Lua is up there is no state
                // and no listener to hand it to.
                LuaTable table = (LuaScriptMgr.Instance != null) ? LuaScriptMgr.Instance.lua.NewTable() : null;
                JWBroadcasrManager.GetInstance().Broadcast("pushLocalNotificationBroadcast", table);
            }
            else
            {
                NotificationManager.Instance().ClearAll();
            }
            LuaScriptMgr instance = LuaScriptMgr.Instance;
            if ((instance != null) && this.isLuaInit)
            {
                LuaFunction luaFunction = LuaScriptMgr.Instance.GetLuaFunction("CommonService.OnApplicationPause");
                if (luaFunction != null)
                {
                    int oldTop = luaFunction.BeginPCall();
                    LuaScriptMgr.Push(luaFunction.GetLuaState(), pauseStatus);
                    luaFunction.PCall(oldTop, 1);
                    luaFunction.EndPCall(oldTop);
                }
            }
        }

        /// <summary>
        /// If DoFile throws, the loading view shows the update error and false is returned. If it
        /// returns null, the error view starts but isLuaInit still becomes true and setup goes on.
        /// </summary>
        private bool initLuaService()
        {
            this.isLuaInit = false;
            LuaScriptMgr instance = LuaScriptMgr.Instance;
            try
            {
                if (instance.DoFile("app.AppMain") == null)
                {
                    LuaErrorView.getInstance().start();
                }
                this.isLuaInit = true;
            }
            catch
            {
                if (this.loadingView != null)
                {
                    this.loadingView.showUpdateError();
                }
                return this.isLuaInit;
            }
            // CommonService.Init receives the SDK object as its one argument before the per-frame
            // functions are cached.
            LuaFunction luaFunction = LuaScriptMgr.Instance.GetLuaFunction("CommonService.Init");
            int oldTop = luaFunction.BeginPCall();
            LuaScriptMgr.Push(luaFunction.GetLuaState(), SdkBase.instance);
            luaFunction.PCall(oldTop, 1);
            luaFunction.EndPCall(oldTop);
            this.updateFunc = LuaScriptMgr.Instance.GetLuaFunction("CommonService.Update");
            this.fixedUpdateFunc = LuaScriptMgr.Instance.GetLuaFunction("CommonService.FixedUpdate");
            this.onDestroyFunc = LuaScriptMgr.Instance.GetLuaFunction("CommonService.OnDestroy");
            // A true AIMain.isOpen in Lua turns off the intro video.
            if (ShowLuaVar.getLuaValue("AIMain", "isOpen"))
            {
                this.isPlayCG = false;
            }
            return this.isLuaInit;
        }

        /// <summary>
        /// Called from onExtractEnd when there is no video, or from onCGClick when the video ends,
        /// fails or is skipped.
        /// </summary>
        private void startLuaService()
        {
            if (this.isLuaInit)
            {
                LuaFunction luaFunction = LuaScriptMgr.Instance.GetLuaFunction("CommonService.Start");
                int oldTop = luaFunction.BeginPCall();
                LuaScriptMgr.Push(luaFunction.GetLuaState(), this.luaScene);
                luaFunction.PCall(oldTop, 1);
                luaFunction.EndPCall(oldTop);
            }
        }

        private void LoadLuaAndXdFile()
        {
            this.isLoading = true;
            base.StartCoroutine(this.OnExtractOrUpdateResource());
        }

        /// <summary>
        /// Copies and unpacks only when the package version is strictly newer than the data
        /// version. For example, with no version file in the data folder versionInt stays 0, so a
        /// first install with package version 5 extracts. Equal versions skip extraction.
        /// </summary>
        private IEnumerator OnExtractOrUpdateResource()
        {
            string appPath = Application.streamingAssetsPath + "/";
            string dataPath = Download.DownloadManager.downloadDataPath + "Assets/";
            string versionPath = dataPath + "version";
            string pkgVersionPath = appPath + "version";
            int versionInt = 0;
            if (File.Exists(versionPath))
            {
                PkgVersionManager.GetInstance().readVersion();
                versionInt = PkgVersionManager.GetInstance().version.getVersionInt();
            }
            Debug.Log("versionInt = " + versionInt);
            int pkgVersionInt = 0;
            // On Android the streaming assets sit inside the package and are read through WWW;
            // other platforms read the file directly.
            if (Application.platform == RuntimePlatform.Android)
            {
                WWW www = new WWW(pkgVersionPath);
                while (!www.isDone)
                {
                    yield return new WaitForEndOfFrame();
                }
                // Data shorter than 4 bytes is not decoded, so pkgVersionInt stays 0.
                if (www.isDone && (www.bytes.Length >= 4))
                {
                    PkgVersionManager.Version pkg = new PkgVersionManager.Version();
                    pkg.decodeVersion(www.bytes);
                    pkgVersionInt = pkg.getVersionInt();
                }
            }
            else
            {
                byte[] outData = File.ReadAllBytes(pkgVersionPath);
                if (outData.Length >= 4)
                {
                    PkgVersionManager.Version pkg = new PkgVersionManager.Version();
                    pkg.decodeVersion(outData);
                    pkgVersionInt = pkg.getVersionInt();
                }
            }
            Debug.Log("pkgVersionInt = " + pkgVersionInt);
            PkgVersionManager.GetInstance().packageVersion.setIntVersion(pkgVersionInt);
            yield return new WaitForEndOfFrame();
            // When the package is at least as new as the data, the downloaded AssetBundles folder
            // is deleted.
            if (pkgVersionInt >= versionInt)
            {
                string assetDir = Download.DownloadManager.downloadDataPath + "AssetBundles";
                if (Directory.Exists(assetDir))
                {
                    Download.DownloadManager.GetInstance().deleteDirs(new DirectoryInfo(assetDir));
                }
            }
            if (versionInt < pkgVersionInt)
            {
                this.onExtractBegin();
                string infile = appPath + "files.txt";
                string outfile = dataPath + "files.txt";
                if (Application.platform == RuntimePlatform.Android)
                {
                    WWW www = new WWW(infile);
                    while (!www.isDone)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                    if (www.isDone)
                    {
                        File.WriteAllBytes(outfile, www.bytes);
                    }
                    yield return null;
                }
                else
                {
                    byte[] inData = File.ReadAllBytes(infile);
                    File.WriteAllBytes(outfile, inData);
                }
                // Each line of files.txt is split on '|', and the first field is a path relative
                // to both folders. The "version" entry is not copied; the stored version is
                // updated through modifyIntVersion only after both archives are unpacked.
                string[] files = File.ReadAllLines(outfile);
                int total = files.Length;
                int cur = 0;
                foreach (string file in files)
                {
                    string[] fields = file.Split(new char[] { '|' });
                    if (fields[0].Equals("version"))
                    {
                        continue;
                    }
                    infile = appPath + fields[0];
                    outfile = dataPath + fields[0];
                    string dir = Path.GetDirectoryName(outfile);
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        WWW www = new WWW(infile);
                        while (!www.isDone)
                        {
                            yield return new WaitForEndOfFrame();
                        }
                        if (www.isDone)
                        {
                            File.WriteAllBytes(outfile, www.bytes);
                        }
                        yield return null;
                    }
                    else if (!outfile.Equals(infile))
                    {
                        if (File.Exists(outfile))
                        {
                            File.Delete(outfile);
                        }
                        File.Copy(infile, outfile, true);
                    }
                    yield return new WaitForSeconds(0.1f);
                    cur++;
                    // Copying fills 0 to 40 with integer division. For example, with 12 lines,
                    // after the 5th copy 5*40/12 = 200/12 = 16, so the view shows 16.
                    this.onExtractPercent((float) ((cur * 40) / total));
                }
                // The old Lua folder is removed before unpacking, so files missing from the new
                // archive do not linger.
                string luaDir = dataPath + "Lua";
                string xdDir = dataPath + "data";
                this.isLoadingLua = true;
                if (Directory.Exists(luaDir))
                {
                    Download.DownloadManager.GetInstance().deleteDirs(new DirectoryInfo(luaDir));
                }
                // Mobile unpacks asynchronously and desktop synchronously. Both rely on the
                // progress callback to clear isLoadingLua, so after a synchronous unpack the wait
                // loop may exit at once.
                if (Application.isMobilePlatform)
                {
                    UPKFolder.UnPackFolderAsync(dataPath + "Lua.upk", dataPath, new ProgressDelegate(this.ShowLuaProgress));
                }
                else
                {
                    UPKFolder.UnPackFolder(dataPath + "Lua.upk", dataPath, new ProgressDelegate(this.ShowLuaProgress));
                }
                while (this.isLoadingLua)
                {
                    yield return new WaitForSeconds(0.1f);
                }
                this.isLoadingXD = true;
                if (Directory.Exists(xdDir))
                {
                    Download.DownloadManager.GetInstance().deleteDirs(new DirectoryInfo(xdDir));
                }
                if (Application.isMobilePlatform)
                {
                    UPKFolder.UnPackFolderAsync(dataPath + "data.upk", dataPath, new ProgressDelegate(this.ShowXdProgress));
                }
                else
                {
                    UPKFolder.UnPackFolder(dataPath + "data.upk", dataPath, new ProgressDelegate(this.ShowXdProgress));
                }
                while (this.isLoadingXD)
                {
                    yield return new WaitForSeconds(0.1f);
                }
                // Records the extracted version, so the next launch with the same package skips
                // extraction.
                Download.DownloadManager.GetInstance().modifyIntVersion(pkgVersionInt);
                GameControl.GetInstance().logToServer(GameControl.LogType.loadLuaEnd);
            }
            yield return new WaitForEndOfFrame();
            // Releases the wait loop in Start.
            this.isLoading = false;
        }

        private void copyFile(string filepath, string newfilepath)
        {
        }

        /// <summary>
        /// Maps Lua unpack progress onto 40 to 70. For example, all=200 and now=50 give 0.25*30+40
        /// = 47.5. Unpacking counts as finished once now reaches all.
        /// </summary>
        private void ShowLuaProgress(long all, long now)
        {
            double fraction = (double) now / all;
            this.onExtractPercent((float) ((fraction * 30.0) + 40.0));
            if (now >= all)
            {
                this.isLoadingLua = false;
            }
        }

        /// <summary>
        /// Maps data unpack progress onto 70 to 100. For example, all=200 and now=200 give
        /// 1.0*30+70 = 100, and isLoadingXD is cleared.
        /// </summary>
        private void ShowXdProgress(long all, long now)
        {
            double fraction = (double) now / all;
            this.onExtractPercent((float) ((fraction * 30.0) + 70.0));
            if (now >= all)
            {
                this.isLoadingXD = false;
            }
        }

        /// <summary>
        /// Assumes the loading view exists, which holds only for the first Launcher in a process.
        /// </summary>
        private void onExtractBegin()
        {
            this.loadingView.onExtractBegin();
        }

        /// <summary>
        /// With a video, the launch goes on from the video's callbacks. Without one, the Lua
        /// service starts and the loading view is destroyed, unless isBattle is set.
        /// </summary>
        private void onExtractEnd()
        {
            this.loadingView.onExtractEnd();
            if (this.isPlayCG)
            {
                this.playCGMobile();
            }
            else if (!this.isBattle)
            {
                this.startLuaService();
                this.loadingView.destory();
                this.loadingView = null;
            }
        }

        private void onExtractPercent(float percent)
        {
            this.loadingView.onExtractPercent(percent);
        }

        private void playCG()
        {
            this.movie = PrefabPool.GetInstance().GetPrefabCloneNoChange("CG/CG_Start/VideoCG1_mac");
            Transform transform = this.movie.transform;
            transform.parent = this.loadingView._UISceneLoading.transform;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
            MeshRenderer videoRenderer = this.movie.transform.Find("VideoManager").GetComponent<MeshRenderer>();
            videoRenderer.sortingLayerID = SortingLayer.NameToID("BattleHp");
            if (this.isCanJump)
            {
                UIButton button = this.movie.transform.Find("Texture").GetComponent<UIButton>();
                EventDelegate.Set(button.onClick, new EventDelegate.Callback(this.onCGClick));
            }
            PlayMovie player = this.movie.transform.Find("VideoManager").gameObject.GetComponent<PlayMovie>();
            player.play(new PlayMovie.onPlayEnd(this.onCGClick));
        }

        /// <summary>
        /// The video is parented under the loading scene and sorted on the BattleHp layer. Both the
        /// end event and the error event lead to onCGClick, so a failed video still lets the game
        /// start.
        /// </summary>
        private void playCGMobile()
        {
            this.movie = PrefabPool.GetInstance().GetPrefabCloneNoChange("CG/CG_Start/VideoCG1");
            Transform transform = this.movie.transform;
            transform.parent = this.loadingView._UISceneLoading.transform;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
            MeshRenderer videoRenderer = this.movie.transform.Find("VideoManager").GetComponent<MeshRenderer>();
            videoRenderer.sortingLayerID = SortingLayer.NameToID("BattleHp");
            MediaPlayerCtrl ctrl = this.movie.transform.Find("VideoManager").gameObject.GetComponent<MediaPlayerCtrl>();
            ctrl.OnEnd += new MediaPlayerCtrl.VideoEnd(this.onCGClick);
            ctrl.OnVideoError += new MediaPlayerCtrl.VideoError(this.onCGVideoError);
            ctrl.OnVideoFirstFrameReady += new MediaPlayerCtrl.VideoFirstFrameReady(this.onCGVideoFirstFrameReady);
        }

        /// <summary>
        /// The null check makes this run once. A later end event after a skip, or an error after
        /// the end, finds loadingView null and does nothing.
        /// </summary>
        private void onCGClick()
        {
            if (this.loadingView != null)
            {
                this.startLuaService();
                this.loadingView.destory();
                this.loadingView = null;
                this.movie = null;
            }
        }

        private void onCGVideoError(MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCode, MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCodeExtra)
        {
            this.onCGClick();
        }

        /// <summary>
        /// The skip button is wired only when the first frame is ready, so the video cannot be
        /// skipped before it shows.
        /// </summary>
        private void onCGVideoFirstFrameReady()
        {
            if (this.isCanJump && (this.movie != null))
            {
                UIButton button = this.movie.transform.Find("Texture").GetComponent<UIButton>();
                EventDelegate.Set(button.onClick, new EventDelegate.Callback(this.onCGClick));
            }
        }

        private void initBugly()
        {
            BuglyAgent.ConfigDebugMode(false);
            BuglyAgent.InitWithAppId(BuglyAppIDForAndroid);
            BuglyAgent.EnableExceptionHandler();
        }

        /// <summary>
        /// The dev key and app ID are set before init, and tracking starts last.
        /// </summary>
        private void initAppsFlyer()
        {
            AppsFlyer.setAppsFlyerKey(AppsFlyerDevKey);
            AppsFlyer.setAppID(AppsFlyerAppID);
            AppsFlyer.init(AppsFlyerDevKey);
            appsflyerTrack.Instance().startTrack();
        }
    }
}
