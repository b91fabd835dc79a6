/*
 * Holds the bomb-sequence audio clips set on the component and exposes the last awakened instance
 * through a static accessor. playSound attaches a fresh AudioSource to a given node and starts it.
 */
using UnityEngine;

public class BombAudioManager : MonoBehaviour
{
    public AudioClip soundBombLanucher;
    public AudioClip soundBombFly;
    public AudioClip soundTimeClock;
    public AudioClip soundControlCome;
    public AudioClip soundControlTap;
    public AudioClip soundWarning;
    public AudioClip soundBombExplose;
    private static BombAudioManager _instance;

    private void Awake()
    {
        // Each Awake overwrites the static, and destory clears it, after which getInstance returns
        // null.
        _instance = this;
    }

    public static BombAudioManager getInstance()
    {
        return _instance;
    }

    public static void destory()
    {
        _instance = null;
    }

    public AudioSource playSound(Transform node, AudioClip clip, bool loop, float volume)
    {
        // Every call adds another AudioSource to the node, and the caller receives it to stop or
        // remove it.
        var source = node.gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.loop = loop;
        source.playOnAwake = false;
        source.volume = volume;
        source.Play();
        return source;
    }
}
