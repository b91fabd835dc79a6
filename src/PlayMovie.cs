/*
 * Declares a callback type for the end of playback; play accepts one, and the bodies of Start,
 * Update and play are empty.
 */
using UnityEngine;
public class PlayMovie : MonoBehaviour {

    public delegate void onPlayEnd();
    private onPlayEnd callback = null;

    private bool isPlaying = false;
	

    void Start () {
        
    }
	
	void Update () {
        
    }

    public void play(onPlayEnd callback)
    {
        
    }
}
