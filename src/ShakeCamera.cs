/*
 * Shakes a camera by moving the origin of its viewport rect for a set time, then restores the
 * full-screen rect. shakeCamera starts or restarts a shake, and Update drives it frame by frame.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour {

    private float shakeTime = 0;
    private float frameTime = 0;
    [SerializeField]
    private float fps = 30f;
    [SerializeField]
    private float time = 0.5f;
    private float shakeDelta = 0.005f;
    

    public Camera cam;
    private bool isshakeCamera = false;
    // Use this for initialization
    void Start () {
        shakeTime = time;
	}
	
	// Update is called once per frame
	void Update () {
        if (isshakeCamera&&shakeTime>0)
        {
            shakeTime -= Time.deltaTime;
            if (shakeTime <= 0)
            {
                cam.rect = new Rect(0, 0, 1, 1);
                isshakeCamera = false;
                shakeTime =time;
            }
            else
            {
                frameTime += Time.deltaTime;
                // e.g. fps 30 picks a new offset about every 0.033 s; each offset is up to
                // ±shakeDelta of the viewport, since -1 + 2 * Random.value lies in [-1, 1].
                if (frameTime > 1.0 / fps)
                {
                    frameTime = 0;
                    cam.rect = new Rect(shakeDelta * (-1 + 2 * UnityEngine.Random.value), shakeDelta * (-1 + 2 * UnityEngine.Random.value), 1, 1);
                }
            }
        }
    }

    /**
     * time 震动时间
     * fps  震动频率
     **/
    public void shakeCamera(float time,float fps)
    {
        this.time = time;
        this.fps = fps;
        cam.rect = new Rect(0, 0, 1, 1);
        shakeTime = time;
        isshakeCamera =true;
    }
}
