/*
 * Switches scenes behind a loading screen. A coroutine first jumps to a transition scene and shows
 * a persistent loading view, then empties pools, caches, bundles and Lua garbage, and then loads
 * the target scene asynchronously. While that runs, Update copies the async progress into shared
 * fields and the progress bar, and sets the finish flag the coroutine is polling. Up to four
 * callbacks, set through SetLoadSceneDelegate before a load, are called with the scene name at
 * fixed points, and they are cleared after each load or restart. Lua supplies the tip text and a
 * hook that runs when the view opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using LuaInterface;


namespace Race
{

    public class GameManager : Singleton<GameManager>
    {
        public static GameManager GetInstance()
        {
            return GameManager.Instance;
        }

        private bool m_isLoadingScene = false;
        private string m_loadingSceneName = "UNKNOWN";
        /// <summary>
        /// -1 when idle or after ResetSceneProgress; 0 to 1 while a load runs.
        /// </summary>
        private float m_loadSceneProgress = -1;
        private SceneLoadDelegate m_loadBeginDel;
        private SceneLoadDelegate m_loadWillSwitchDel;
        private SceneLoadDelegate m_loadDidSwitchDel;
        private SceneLoadDelegate m_loadFinishDel;

        private AsyncOperation m_sceneAsync;
        /// <summary>
        /// Only Update sets this, once the async operation reports done; the coroutine waits on it.
        /// </summary>
        private bool m_isLoadWillFinish = false;

        private GameObject objLoadingView;
        private UIProgressBar loadingProgressBar;
        private UILabel loadingLab;
        private UILabel loadingTipsLab;

        /// <summary>
        /// Any callback may be null and is then skipped; all four are dropped when the next load
        /// finishes or restartGame runs.
        /// </summary>
        public void SetLoadSceneDelegate(SceneLoadDelegate _BeginDel, SceneLoadDelegate _willSwitchDel, SceneLoadDelegate _didSwitchDel, SceneLoadDelegate _finishDel)
        {
            m_loadBeginDel      = _BeginDel;
            m_loadWillSwitchDel = _willSwitchDel;
            m_loadDidSwitchDel  = _didSwitchDel;
            m_loadFinishDel     = _finishDel;
        }

        public void ResetSceneProgress()
        {
            m_loadSceneProgress = -1;
        }

        /// <summary>
        /// Callbacks are cleared so none left pending fires after the restart; the launcher object
        /// is destroyed before the scene loads synchronously.
        /// </summary>
        public void restartGame(string name)
        {
            //清理场景掉用的代理
            m_loadBeginDel = null;
            m_loadWillSwitchDel = null;
            m_loadDidSwitchDel = null;
            m_loadFinishDel = null;

            Launcher.isLauncher = false;
            Launcher.isRestart = true;
            GameObject.Destroy(Launcher.Instance.gameObject);
            SceneManager.LoadScene(name);
        }

        public void LoadSceneByName(string name)
        {
            StartCoroutine(LoadSceneAsyncByName(name));
        }
        /// <summary>   加载场景方法    </summary>
        IEnumerator LoadSceneAsyncByName(string name)
        {
            m_loadSceneProgress = 0.0f;
            m_isLoadingScene = true;
            m_isLoadWillFinish = false;
            m_loadingSceneName = name;

            if (m_loadBeginDel != null)
            {
                m_loadBeginDel(m_loadingSceneName);
            }

            //过渡界面
            SceneManager.LoadScene("SceneFlash");
            // The view is marked DontDestroyOnLoad, so it survives both the transition scene and
            // the target scene.
            showLoadingView();
            // One frame lets the transition scene replace the old one before the pools and bundles
            // are emptied.
            yield return new WaitForEndOfFrame();
            PrefabPool.GetInstance().Clear();

            Utilities.clearCache();
            //清除前一个场景资源
            UpdateManager.GetInstance().clearBundle();
            
            LuaScriptMgr.Instance.LuaGC();

            // A second frame passes after Lua GC so that unloading unused assets can pick up what
            // was just released.
            yield return new WaitForEndOfFrame();
            Resources.UnloadUnusedAssets();

            if (m_loadWillSwitchDel != null)
            {
                m_loadWillSwitchDel(m_loadingSceneName);
            }

            // Update reads this only while it is non-null and a load is flagged.
            m_sceneAsync = SceneManager.LoadSceneAsync(name);
            m_sceneAsync.allowSceneActivation = true;

            while (false == m_isLoadWillFinish)
            {
                //这里会通过 update来移动进度条
                yield return new WaitForEndOfFrame();
            }

            LuaErrorView.getInstance().clear();

            // Nulling stops Update from driving the bar during the remaining steps.
            m_sceneAsync = null;

            yield return new WaitForEndOfFrame();
            Resources.UnloadUnusedAssets();

            if (m_loadDidSwitchDel != null)
            {
                m_loadDidSwitchDel(m_loadingSceneName);
            }

            yield return new WaitForEndOfFrame();

            // Progress is set to 1 before the finish callback, so the callback can read a
            // completed state.
            m_loadSceneProgress = 1;
            if (m_loadFinishDel != null)
            {
                m_loadFinishDel(m_loadingSceneName);
            }

            //清理场景掉用的代理
            m_loadBeginDel = null;
            m_loadWillSwitchDel = null;
            m_loadDidSwitchDel = null;
            m_loadFinishDel = null;

            yield return new WaitForEndOfFrame();

            // Cleared one frame after the callbacks are dropped, just before the view is
            // destroyed.
            m_isLoadingScene = false;
            hideLoadingView();
        }

        void Update()
        {
            if (m_isLoadingScene && m_sceneAsync != null)
            {
                if (m_sceneAsync.isDone == false)
                {
                    // For example, progress 0.45 shows "45%" on the label, while the bar shows
                    // 0.5105.
                    m_loadSceneProgress = m_sceneAsync.progress;
                }
                else
                {
                    m_loadSceneProgress = 1;
                    m_isLoadWillFinish = true;
                }



                if (objLoadingView != null){
                    // The bar uses the remapped value; the label uses the raw value truncated to
                    // an integer percent.
                    loadingProgressBar.value = getProgressShowValue(this.m_loadSceneProgress);
                    loadingLab.text = "正在加載..." + ((int)(this.m_loadSceneProgress * 100)) +
                        "%";
                }
            }
        }

        private void showLoadingView()
        {

            // Reuses an existing view, so repeated calls never stack copies.
            if (objLoadingView != null)
            {
                return;
            }
            var loadingViewPrefab = PrefabPool.GetInstance().GetPrefab("UIPrefab/Base/ViewLoadingRecommend");
            objLoadingView = GameObject.Instantiate(loadingViewPrefab);
            objLoadingView.name = "ViewLoadingRecommend";

            // These child paths must exist in the prefab for the lookups and component fetches to
            // work.
            loadingProgressBar = objLoadingView.transform.Find("ControlProgressBar").gameObject.GetComponent<UIProgressBar>();
            loadingLab = objLoadingView.transform.Find("LabelProgress").gameObject.GetComponent<UILabel>();
            loadingTipsLab = objLoadingView.transform.Find("LabelTip").gameObject.GetComponent<UILabel>();
            Transform bgTransform = objLoadingView.transform.Find("bg");

            loadingProgressBar.value = getProgressShowValue(0);

            GameObject lightPrefab = PrefabPool.GetInstance().GetPrefab("Effect/UI/TeShu/Loading_JinDu");
            NGUITools.AddChild(
            objLoadingView.transform.Find("ControlProgressBar/Thumb/SnapshotPoint").gameObject, lightPrefab);

            // The background is adapted against a 1280×720 reference size.
            ScreenAdapter.adaptBG(bgTransform, 1280, 720);

            onOpenLoadingView(objLoadingView.transform);

            // Concatenating with string.Empty turns a null tip into an empty string.
            loadingTipsLab.text = string.Empty + getTipsText();

			GameObject.DontDestroyOnLoad(objLoadingView);
        }

        private void onOpenLoadingView(Transform view)
        {
            // Passes the view's transform to the Lua function as its single argument.
            var func = LuaScriptMgr.Instance.GetLuaFunction("CommonService.onOpenSceneLoadingView");
            int oldTop = func.BeginPCall();
            IntPtr L = func.GetLuaState();
            LuaScriptMgr.Push(L, view);
            func.PCall(oldTop, 1);
            func.EndPCall(oldTop);
        }


        private string getTipsText(){
            var func = LuaScriptMgr.Instance.GetLuaFunction("getLoadingTips");
            int oldTop = func.BeginPCall();
            IntPtr L = func.GetLuaState();
            func.PCall(oldTop, 0);
            // The returned tip is read from the top of the stack before EndPCall restores the old
            // top.
            string txt= LuaScriptMgr.GetString(L, -1);
            func.EndPCall(oldTop);
            return txt;
        }

        private void hideLoadingView()
        {
            UnityEngine.Object.Destroy(objLoadingView);
            // Clearing the field lets the next showLoadingView build a fresh view, and stops
            // Update from writing to destroyed widgets.
            objLoadingView = null;
        }

        private float getProgressShowValue(double realValue)
        {
            // Maps 0..1 onto 0.11..1 so the bar never looks empty: 0 gives 0.11, 0.5 gives 0.555,
            // and 1 gives 1.0.
            return (float)(realValue * (100-11) / 100.0 + 11 / 100.0);
        }




        /// <summary>   加载场景方法    /// </summary>
        IEnumerator LoadScene()
        {
            // Loads a bundle through the cache with version 1 from a file URL under the data path,
            // switches to "Level", and then unloads the bundle together with its loaded objects
            // one frame later.
            WWW download=    WWW.LoadFromCacheOrDownload("file://" + Application.dataPath + "/MyScene.unity3d", 1);
            yield return download;

            AssetBundle bundle = download.assetBundle;
            Application.LoadLevel("Level");
            yield return new WaitForEndOfFrame();
            bundle.Unload(true);
        }





    }
}
