// Stand-in for UnityEngine.AudioSource: keeps its clip and settings; plays from Play until Stop,
// with no sound output. As in Unity, a source on an inactive object or disabled does not play.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = enabled && gameObject.activeInHierarchy;
        }

        public void PlayDelayed(float delay)
        {
            Play();
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
