// Stand-in for UnityEngine.AssetBundle: a loaded bundle file, known by its file name; art is
// missing, so it holds nothing.
namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }
}
