/*
 * Flies a plane model in a straight line for a fixed time and then parks it. start places and aims
 * the plane, Update moves it each frame until _totalTime has passed, and the plane then goes back
 * to its scene position and is deactivated. Awake must run first, because it caches the transform,
 * the rest position, the fly sound and the shadow projector whose material start picks from mats
 * by plane type.
 */
using UnityEngine;

public class PlaneFly : MonoBehaviour {

    public enum Type
    {
        b2,
        f22,
        h6k,
        j31,
        nihuo,
        su30,
        zhenfeng,
        b52
    }

    public Material[] mats;
    private float zOffset = 80f;
    private float xOffset;
    private float _speed = 20f;
    private float _totalTime = 4f;
    private float _time;
    public bool isRuning = false;
    private Transform _transform;
    private Vector3 _forword;
    private Vector3 _xOff;
    private Vector3 _standPosition;
    private AudioSource soundFly;


    private Projector proj;
    void Awake()
    {
        _transform = transform;
        // Saved once, so every finished flight can put the object back where the scene placed it.
        _standPosition = _transform.position;
        if (AudioClipManager.getInstance() == null)
        {
            return;
        }
        soundFly = gameObject.AddComponent<AudioSource>();
        soundFly.clip = AudioClipManager.getInstance().soundPlaneFly;
        soundFly.playOnAwake = false;
        proj = _transform.Find("BlobShadowProjector").gameObject.GetComponent<Projector>();

    }


    // Update is called once per frame
    void Update () {
        if (!isRuning)
        {
            return;
        }
        _time += Time.deltaTime;
        if (_time > _totalTime)
        {
            // isRuning stays true after deactivation; the next start call resets _time so a new
            // flight begins.
            _transform.position = _standPosition;
            gameObject.SetActive(false);
        }
        else
        {
            _transform.position += _forword * _speed * Time.deltaTime; 
        }
	}

    public void start(Vector3 position, Vector3 forword, Vector3 vDirection, float speed, Type type)
    { 
        isRuning = true;
        _time = 0;
        _speed = speed;
        _forword = forword.normalized;
        // The plane starts zOffset units back along the flight direction and 50 units up; e.g. at
        // speed 20 the 4 second flight covers 80 units and ends 50 units above position.
        _transform.position = position + vDirection.normalized * xOffset - forword.normalized * zOffset+new Vector3(0,50,0);
        _transform.rotation = Quaternion.LookRotation(Vector3.up, -forword);
        //标帜
        int index = (int)type;
        // Type values outside the mats range fall back to the first material, so mats needs at
        // least one entry.
        if (index< mats.Length && index>= 0)
        {
            proj.material = mats[index];
        }
        else
        {
            proj.material = mats[0];
        }
    }

    public void playFlySound()
    {
      // soundFly stays null when Awake found no AudioClipManager; Stop before Play restarts a clip
      // that is still playing.
      if (soundFly != null)
        {
            soundFly.Stop();
            soundFly.Play();
        }
    }
}
