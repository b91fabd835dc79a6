// Stand-in for UnityEngine.Application: a desktop player (not the editor, not mobile). Paths sit
// beside the program's binaries; persistent data goes where PERSISTENT_DATA_PATH says, else under
// the user's home. Quit sends OnApplicationQuit and ends the frames.
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        internal static bool s_Quit;

        /// <summary>
        /// Always LinuxPlayer here, whatever the host; Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static bool isEditor { get { return false; } }

        public static bool isMobilePlatform { get { return false; } }

        public static int targetFrameRate { get; set; }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        public static string persistentDataPath
        {
            get
            {
                // Unity derives this folder from the company and product names; here
                // PERSISTENT_DATA_PATH or a fixed home folder decides it.
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "Program");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }

        public static void Quit()
        {
            if (s_Quit) return;
            s_Quit = true;
            MonoBehaviour.Broadcast("OnApplicationQuit");
        }
    }
}
