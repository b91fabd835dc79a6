// Stand-in for UnityEngine.Animation and AnimationClip: keeps which clip plays. Art is missing,
// so every clip asked for is a blank placeholder named after it.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        private string playing;

        public AnimationClip GetClip(string name)
        {
            return new AnimationClip { name = name };
        }

        public bool IsPlaying(string name)
        {
            return playing == name;
        }

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
    }

    public sealed class AnimationClip : Object
    {
    }
}
