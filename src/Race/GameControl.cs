using UnityEngine;
using System;
using System.Net.Http;
using System.Net.NetworkInformation;

namespace Race
{
    /// <summary>
    /// Device facts, the render level the player chose and the PlayerPrefs flags Lua keeps.
    /// </summary>
    public class GameControl : Singleton<GameControl>
    {
        // Lua turns numbers into these with IntToEnum, so the order is their value.
        public enum LogType
        {
            openGame,
            checkVersionStart,
            checkVersionEnd,
            loadLuaEnd,
            enterRegView,
            receiveReg,
            receiveRegFail,
            enterLoginView,
        }

        public enum RenderLevel
        {
            low,
            middle,
            high,
        }

        // PlayerPrefs key of the level chosen with setRenderLevel
        private const string renderLevelKey = "renderLevel";
        private static HttpClient http = new HttpClient();

        public RenderLevel gameRenderLevel;
        public bool isGetWinSize;
        public int deviceWidth;
        public int deviceHeight;

        public static GameControl GetInstance()
        {
            return Singleton<GameControl>.Instance;
        }

        // 屏幕尺寸只取一次
        public void init()
        {
            if (!isGetWinSize)
            {
                deviceWidth = Screen.width;
                deviceHeight = Screen.height;
                isGetWinSize = true;
            }
        }

        public string getNetworkType()
        {
            return NetworkInterface.GetIsNetworkAvailable() ? "wifi" : "none";
        }

        public string getDeviceInfo()
        {
            return SystemInfo.deviceModel + "|" + SystemInfo.operatingSystem + "|" + SystemInfo.systemMemorySize;
        }

        public string getDeviceId()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        /// <summary>
        /// The player's choice; it is kept and wins over the device default at the next start.
        /// </summary>
        public void setRenderLevel(int level)
        {
            gameRenderLevel = (RenderLevel)level;
            PlayerPrefs.SetInt(renderLevelKey, level);
            PlayerPrefs.Save();
        }

        // 设备默认画质: 手机中, 其他高
        public void defaultRenderLevel()
        {
            gameRenderLevel = Application.isMobilePlatform ? RenderLevel.middle : RenderLevel.high;
        }

        // 读取玩家保存的设置
        public void setting()
        {
            gameRenderLevel = (RenderLevel)PlayerPrefs.GetInt(renderLevelKey, (int)gameRenderLevel);
        }

        //检查key值
        public bool isKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        //设置key值
        public void setKey(string key)
        {
            PlayerPrefs.SetInt(key, 1);
            PlayerPrefs.Save();
        }

        //清空key值
        public void clearKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 日志发送到服务器: posts "type=3&device=..." to the URL in the LOG_SERVER_URL setting
        /// (environment) without waiting; with no URL set the step is only logged here.
        /// </summary>
        public void logToServer(LogType type)
        {
            string url = Environment.GetEnvironmentVariable("LOG_SERVER_URL");
            if (string.IsNullOrEmpty(url))
            {
                Debug.Log("[GameControl] log " + type);
                return;
            }
            string body = "type=" + (int)type + "&device=" + getDeviceId();
            http.PostAsync(url, new StringContent(body));
        }
    }
}
