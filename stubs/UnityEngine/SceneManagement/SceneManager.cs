// Stand-in for UnityEngine.SceneManagement.SceneManager: scenes are not written. A load destroys
// every root object not kept by DontDestroyOnLoad, then raises sceneLoaded, where the host makes
// what that scene holds (else it stays empty). LoadScene acts at the end of the frame,
// LoadSceneAsync at the next frame.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        private class Load
        {
            public string name;
            public int frame;
            public AsyncOperation op;
        }

        private static readonly List<Load> s_Loads = new List<Load>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            s_Loads.Add(new Load { name = sceneName, frame = Time.s_Frame, op = new AsyncOperation() });
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Load load = new Load { name = sceneName, frame = Time.s_Frame + 1, op = new AsyncOperation() };
            s_Loads.Add(load);
            return load.op;
        }

        // Called by the frame loop after LateUpdate.
        internal static void RunLoads()
        {
            while (s_Loads.Count > 0 && s_Loads[0].frame <= Time.s_Frame && s_Loads[0].op.allowSceneActivation)
            {
                Load load = s_Loads[0];
                s_Loads.RemoveAt(0);
                foreach (GameObject go in GameObject.s_Scene.ToArray())
                {
                    if (!go.m_Destroyed && go.transform.parent == null && !go.m_KeepOnLoad) go.DestroyTree(false);
                }
                load.op.m_Done = true;
                if (sceneLoaded != null) sceneLoaded(new Scene { name = load.name }, LoadSceneMode.Single);
            }
        }
    }
}
