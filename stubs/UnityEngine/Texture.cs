// Stand-in for UnityEngine.Texture, Texture2D, RenderTexture and TextureFormat: a texture keeps
// its size and no pixels.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        // No pixels are kept, so the encoded image is empty.
        public byte[] EncodeToJPG(int quality)
        {
            return new byte[0];
        }
    }

    public sealed class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
    }

    public enum TextureFormat
    {
        RGB24,
        ARGB32
    }
}
