// Stand-in for UnityEngine.Skybox: keeps its material; nothing is drawn.
namespace UnityEngine
{
    public sealed class Skybox : Behaviour
    {
        public Material material { get; set; }
    }
}
