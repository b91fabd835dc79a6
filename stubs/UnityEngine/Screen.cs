// Stand-in for UnityEngine.Screen: a fixed 1280x720 desktop screen at 96 dpi.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static float dpi { get { return 96f; } }
    }
}
