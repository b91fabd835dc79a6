using UnityEngine;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using LuaInterface;

namespace Download
{
    /// <summary>
    /// Files the game fetches or unpacks after install, all under downloadDataPath:
    /// Assets/ (the Lua and data unpacked from the package, and the stored version),
    /// AssetBundles/ (update bundles) and hotupdate/actData/ (activity art). Lua passes full paths.
    /// </summary>
    public class DownloadManager : Race.Singleton<DownloadManager>
    {
        private static HttpClient http = new HttpClient();

        // bytes of the running download received so far
        private long curDownloaded;

        public static string downloadDataPath
        {
            get { return Application.persistentDataPath + "/download/"; }
        }

        public static DownloadManager GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// Fetches url into file on a worker; in a later frame calls callback(ok, file). Without
        /// cover an existing file counts as fetched.
        /// </summary>
        public void dowload(string url, bool cover, string file, LuaFunction callback)
        {
            curDownloaded = 0;
            Task<bool> task = (!cover && File.Exists(file)) ? Task.FromResult(true) : Task.Run(() => fetch(url, file));
            StartCoroutine(waitFetch(task, file, callback));
        }

        private bool fetch(string url, string file)
        {
            try
            {
                using (HttpResponseMessage res = http.Send(new HttpRequestMessage(HttpMethod.Get, url), HttpCompletionOption.ResponseHeadersRead))
                {
                    if (!res.IsSuccessStatusCode)
                    {
                        Debug.LogWarning("[DownloadManager] " + url + ": " + (int)res.StatusCode);
                        return false;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    using (Stream input = res.Content.ReadAsStream())
                    using (FileStream output = File.Create(file))
                    {
                        byte[] buffer = new byte[8192];
                        int n;
                        while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, n);
                            Interlocked.Add(ref curDownloaded, n);
                        }
                    }
                }
                return true;
            }
            catch (System.Exception e)
            {
                Debug.LogWarning("[DownloadManager] " + url + ": " + e.Message);
                return false;
            }
        }

        // Lua is called on the main thread only, and never in the frame that asked
        private IEnumerator waitFetch(Task<bool> task, string file, LuaFunction callback)
        {
            do
            {
                yield return null;
            }
            while (!task.IsCompleted);
            int top = callback.BeginPCall();
            LuaScriptMgr.Push(callback.GetLuaState(), task.Result);
            LuaScriptMgr.Push(callback.GetLuaState(), file);
            callback.PCall(top, 2);
            callback.EndPCall(top);
        }

        public int getCurDownloaded()
        {
            return (int)Interlocked.Read(ref curDownloaded);
        }

        public void deleteFile(string file)
        {
            if (File.Exists(file))
            {
                File.Delete(file);
            }
        }

        public void deleteDir(string dir)
        {
            if (Directory.Exists(dir))
            {
                deleteDirs(new DirectoryInfo(dir));
            }
        }

        // 删除目录及其下所有文件
        public void deleteDirs(DirectoryInfo dir)
        {
            dir.Delete(true);
        }

        // An existing file at the new name is replaced.
        public void renameFile(string from, string to)
        {
            File.Move(from, to, true);
        }

        public string getFileMd5(string file)
        {
            return LuaUtil.md5file(file);
        }

        // 0 desktop, 1 Android, 2 iOS
        public int getPlatformId()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return 1;
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return 2;
            }
            return 0;
        }

        public string getPlatform()
        {
            string[] names = { "pc", "android", "ios" };
            return names[getPlatformId()];
        }

        public string getVersion()
        {
            return PkgVersionManager.GetInstance().version.getVersionInt().ToString();
        }

        public string getPkgVersion()
        {
            return PkgVersionManager.GetInstance().packageVersion.getVersionInt().ToString();
        }

        public void modifyVersion(string version)
        {
            modifyIntVersion(int.Parse(version));
        }

        // Writes the stored version, which the next start compares with the package's.
        public void modifyIntVersion(int version)
        {
            PkgVersionManager.Version stored = PkgVersionManager.GetInstance().version;
            stored.setIntVersion(version);
            Directory.CreateDirectory(LuaUtil.DataPath);
            File.WriteAllBytes(PkgVersionManager.versionPath, stored.encodeVersion());
        }

        /// <summary>
        /// Drops the unpacked Lua and data and the stored version, so the next start unpacks the
        /// package again.
        /// </summary>
        public void clearLuaAndDataCache()
        {
            deleteDir(LuaUtil.DataPath + "Lua");
            deleteDir(LuaUtil.DataPath + "data");
            deleteFile(PkgVersionManager.versionPath);
            PkgVersionManager.GetInstance().version.setIntVersion(0);
        }

        // Activity art comes as a zip; it is read from hotupdate/actData/ (see Race.Utilities).
        public void unzipActUpdate(string zipFile)
        {
            ZipFile.ExtractToDirectory(zipFile, downloadDataPath + "hotupdate/actData/", true);
        }
    }
}
