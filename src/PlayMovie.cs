using UnityEngine;
public class PlayMovie : MonoBehaviour {

    /// <summary>
    /// Signature of the callback passed to play.
    /// </summary>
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
