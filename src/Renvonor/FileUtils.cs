using UnityEngine;
using System.Collections;
using System.IO;
using System.IO.Compression;

namespace Renvonor
{
    /// <summary>
    /// File helpers for Lua and the game; every member is static. Folder paths end with '/'.
    /// </summary>
    public class FileUtils
    {
        public static string GetStreamingAssetsDataPath(string name)
        {
            return Application.streamingAssetsPath + "/" + name;
        }

        public static string GetPersistentAssetsDataPath(string name)
        {
            return Application.persistentDataPath + "/" + name;
        }

        public static string GetApplicationDataPath(string name)
        {
            return Application.dataPath + "/" + name;
        }

        /// <summary>
        /// The packaged content that the Launcher copies and unpacks on a first run.
        /// </summary>
        public static string GetAppContentPath()
        {
            return Application.streamingAssetsPath + "/";
        }

        /// <summary>
        /// Where the Launcher unpacks the packaged Lua and data.
        /// </summary>
        public static string GetDataPath()
        {
            return LuaInterface.LuaUtil.DataPath;
        }

        /// <summary>
        /// Appends info as one line to path/name, making the file if it is not there.
        /// </summary>
        public static void CreateFile(string path, string name, string info)
        {
            using (StreamWriter sw = File.AppendText(Path.Combine(path, name)))
            {
                sw.WriteLine(info);
            }
        }

        public static void DeleteFile(string path, string name)
        {
            File.Delete(Path.Combine(path, name));
        }

        /// <summary>
        /// The lines of path/name, or null when there is no such file.
        /// </summary>
        public static ArrayList LoadFileLinesToList(string path, string name)
        {
            string file = Path.Combine(path, name);
            if (!File.Exists(file))
            {
                return null;
            }

            return new ArrayList(File.ReadAllLines(file));
        }

        /// <summary>
        /// Same folder as the Launcher hands to UpdateManager.initBundle.
        /// </summary>
        public static string GetAssetBundlePath()
        {
            return Download.DownloadManager.downloadDataPath + "AssetBundles/";
        }

        /// <summary>
        /// The stored version file that the Launcher compares with the packaged one.
        /// </summary>
        public static string GetResVerPath()
        {
            return GetDataPath() + "version";
        }

        /// <summary>
        /// The game data (XD) files unpacked from data.upk.
        /// </summary>
        public static string GetXDPath()
        {
            return GetDataPath() + "data/";
        }

        /// <summary>
        /// The first entry of a zip archive held in memory.
        /// </summary>
        public static byte[] UnZipBytes(byte[] data)
        {
            using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
            using (Stream input = zip.Entries[0].Open())
            {
                MemoryStream output = new MemoryStream();
                CopyTo(input, output);
                return output.ToArray();
            }
        }

        public static byte[] UnZipFile(string path)
        {
            return UnZipBytes(File.ReadAllBytes(path));
        }

        /// <summary>
        /// The path without its extension; folders are kept ("ui/act/icon.png" gives "ui/act/icon").
        /// </summary>
        public static string GetFileName(string path)
        {
            return Path.ChangeExtension(path, null);
        }

        public static void SaveDataToFile(byte[] data, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
        }

        /// <summary>
        /// False, with data null, when there is no such file.
        /// </summary>
        public static bool TryGetFileBytes(string path, out byte[] data)
        {
            data = null;
            if (!File.Exists(path))
            {
                return false;
            }

            data = File.ReadAllBytes(path);
            return true;
        }

        public static bool GetPersistentFileData(string name, out byte[] data)
        {
            return TryGetFileBytes(GetPersistentAssetsDataPath(name), out data);
        }

        /// <summary>
        /// A zipped data file by its name under the XD folder.
        /// </summary>
        public static byte[] XUnZipXD(string name)
        {
            return UnZipFile(GetXDPath() + name);
        }

        public static void CopyTo(Stream src, Stream dest)
        {
            byte[] buffer = new byte[4096];
            int count;
            while ((count = src.Read(buffer, 0, buffer.Length)) > 0)
            {
                dest.Write(buffer, 0, count);
            }
        }

        /// <summary>
        /// Deletes everything inside path and keeps the folder itself.
        /// </summary>
        public static void ClearDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                return;
            }

            DirectoryInfo dir = new DirectoryInfo(path);
            foreach (FileInfo file in dir.GetFiles())
            {
                file.Delete();
            }
            foreach (DirectoryInfo sub in dir.GetDirectories())
            {
                sub.Delete(true);
            }
        }

        /// <summary>
        /// The whole text of a file, or null when there is no such file.
        /// </summary>
        public static string getFileText(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }

            return File.ReadAllText(path);
        }
    }
}
