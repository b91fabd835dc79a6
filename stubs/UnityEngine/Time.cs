// Stand-in for UnityEngine.Time: game time, advanced only by the frames the host runs through
// RunFrame (the one member beyond Unity's API; nothing sleeps).
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal static int s_Frame;
        internal static double s_Time;
        internal static bool s_AtEndOfFrame;
        private static double s_FixedTime;
        private static float s_DeltaTime;
        private static float s_TimeScale = 1f;
        // Unity's default fixed time step.
        private const float FixedStep = 0.02f;

        public static float deltaTime { get { return s_DeltaTime; } }

        public static float time { get { return (float)s_Time; } }

        public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value; } }

        // Runs one frame of deltaTime real seconds: Start for new behaviours, FixedUpdate as often
        // as the scaled time asks, Update, coroutines, LateUpdate, scene loads, end-of-frame
        // coroutines, then the Destroy calls. False once Application.Quit has been called.
        public static bool RunFrame(float deltaTime)
        {
            if (Application.s_Quit) return false;
            s_Frame++;
            s_DeltaTime = deltaTime * s_TimeScale;
            s_Time += s_DeltaTime;
            MonoBehaviour.RunStarts();
            float frameDelta = s_DeltaTime;
            s_DeltaTime = FixedStep;
            while (s_FixedTime + FixedStep <= s_Time)
            {
                s_FixedTime += FixedStep;
                MonoBehaviour.RunUpdate("FixedUpdate");
            }
            s_DeltaTime = frameDelta;
            MonoBehaviour.RunUpdate("Update");
            Coroutine.RunPhase(false);
            MonoBehaviour.RunUpdate("LateUpdate");
            SceneManager.RunLoads();
            s_AtEndOfFrame = true;
            Coroutine.RunPhase(true);
            s_AtEndOfFrame = false;
            Object.FlushDestroys();
            return !Application.s_Quit;
        }
    }
}
