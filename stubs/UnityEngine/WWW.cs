// Stand-in for UnityEngine.WWW: reads a local file (a file:// URL or a plain path) at once, so it
// is done as soon as it is made. There is no network: any other URL, or a missing file, gives no
// bytes.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        private string path;
        private AssetBundle bundle;

        public WWW(string url)
        {
            path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            bytes = !path.Contains("://") && File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
            isDone = true;
        }

        public bool isDone { get; private set; }
        public byte[] bytes { get; private set; }

        // A blank texture: image files are not decoded.
        public Texture2D texture
        {
            get { return new Texture2D(0, 0, TextureFormat.ARGB32, false) { name = Path.GetFileNameWithoutExtension(path) }; }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && bytes.Length > 0)
                    bundle = new AssetBundle { name = Path.GetFileName(path) };
                return bundle;
            }
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        // Nothing is held open: the file was read when the request was made.
        public void Dispose()
        {
        }
    }
}
