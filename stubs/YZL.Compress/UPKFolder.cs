// Stand-in for YZL.Compress's UPK packer (YZL.Compress.UPK): a UPK archive here is a zip file
// (System.IO.Compression) whose entries keep the packed folder's name, so unpacking Lua.upk into
// a folder gives its Lua/ folder. Unpacking reports (all, now) in bytes after each entry and ends
// with now == all; the async form runs on a worker thread.
using System.IO;
using System.IO.Compression;
using System.Threading;

namespace YZL.Compress.UPK
{
    public delegate void ProgressDelegate(long all, long now);

    public class UPKFolder
    {
        public static void PackFolder(string folder, string upkFile)
        {
            if (File.Exists(upkFile))
            {
                File.Delete(upkFile);
            }
            ZipFile.CreateFromDirectory(folder, upkFile, CompressionLevel.Optimal, true);
        }

        public static void UnPackFolder(string upkFile, string outPath, ProgressDelegate progress)
        {
            using (ZipArchive archive = ZipFile.OpenRead(upkFile))
            {
                long all = 0;
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    all += entry.Length;
                }
                long now = 0;
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string path = Path.Combine(outPath, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    if (entry.FullName.EndsWith("/"))
                    {
                        continue;
                    }
                    entry.ExtractToFile(path, true);
                    now += entry.Length;
                    if (progress != null) progress(all, now);
                }
                if (all == 0 && progress != null) progress(all, now);
            }
        }

        public static void UnPackFolderAsync(string upkFile, string outPath, ProgressDelegate progress)
        {
            Thread worker = new Thread(() => UnPackFolder(upkFile, outPath, progress));
            worker.IsBackground = true;
            worker.Start();
        }
    }
}
