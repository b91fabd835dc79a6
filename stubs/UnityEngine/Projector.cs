// Stand-in for UnityEngine.Projector: keeps its material; nothing is projected.
namespace UnityEngine
{
    public sealed class Projector : Behaviour
    {
        public Material material { get; set; }
    }
}
