// Stand-in for UnityEngine.LightmapSettings and LightmapData: the scene's baked light maps, kept as
// they are set; nothing is lit.
namespace UnityEngine
{
    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapColor { get; set; }
    }
}
