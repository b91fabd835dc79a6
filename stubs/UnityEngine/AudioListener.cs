// Stand-in for UnityEngine.AudioListener: the ear of the scene; only enabled is kept.
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
    }
}
