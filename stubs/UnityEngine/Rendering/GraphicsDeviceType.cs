// Stand-in for UnityEngine.Rendering.GraphicsDeviceType: the kind of graphics device; here only
// the null device of a player that draws nothing.
namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType
    {
        Null
    }
}
