/*
 * Runs a scripted launch-and-explosion sequence in three public steps, called in order:
 * fasheHeDan, then scaleSmall, then scaleBig. fasheHeDan saves the main camera's pose, plays its
 * Animator state 100 at the fasheche clone, builds the TimerClock UI and starts doFasheHeDan.
 * After 7 seconds that coroutine restores the camera, switches to the StoryHeDan clone's own
 * camera and turns on the skybox rotation done in Update. scaleSmall shrinks that view and the UI
 * view into a corner and starts the countdown; scaleBig stops it, grows both back, plays the
 * explosion and destroys the clones, with each stage reported to Battle.FightModule.
 */
using UnityEngine;
using System.Collections;

public class StoryBombControl : MonoBehaviour
{
    public Camera camera;
    private GameObject daodan;
    private GameObject fasheche;
    private GameObject node;
    private GameObject hedan;
    private Animator _anim;
    private GameObject _mainCamera;
    private Camera cameraMain;
    private Material skyMat;
    private bool _isRotationSky;
    private HDRGlow _hdr;

    private GameObject _UIRoot2D;
    private GameObject _screenEffect;
    private GameObject _kuang;
    private GameObject _kuangWai;
    private GameObject _screenEffectLoop;

    private AudioSource _audioClock;
    private AudioSource _audioBombFly;

    /// <summary>
    /// Set by Awake and cleared by destory, so GetInstance returns null before this component wakes
    /// or after destory.
    /// </summary>
    private static StoryBombControl _instance = null;
    void Awake()
    {
        _instance = this;
    }
    void Start()
    {

    }
    /// <summary>
    /// While sky rotation is on, shifts the skybox material's _Rotation each frame, not scaled by
    /// frame time, by 0.2 times the dot product of world -X with daodan's forward: daodan facing -X
    /// lowers it by 0.2 per frame, facing +X raises it by 0.2, and facing along Z leaves it
    /// unchanged.
    /// </summary>
    void Update()
    {
        if (skyMat != null && _isRotationSky)
        {
            float turn = 0f;
            if (daodan != null)
            {
                float facing = Vector3.Dot(-Vector3.right, daodan.transform.TransformVector(Vector3.forward).normalized);
                turn = facing * 0.2f;
            }
            float rotation = skyMat.GetFloat("_Rotation");
            skyMat.SetFloat("_Rotation", rotation - turn);
        }
    }
    public static StoryBombControl GetInstance()
    {
        return _instance;
    }
    public static void destory()
    {
        _instance = null;
    }
    /// <summary>
    /// Must run before fasheHeDan; it caches UIRoot2D and the main camera's Animator and Camera
    /// used by every later step, and clones the BombAudioManager prefab whose sounds are played
    /// later.
    /// </summary>
    public void init(GameObject mainCamera)
    {
        _UIRoot2D = GameObject.Find("UIRoot2D");
        _mainCamera = mainCamera;
        _anim = mainCamera.GetComponent<Animator>();
        cameraMain = mainCamera.GetComponent<Camera>();

        _hdr = mainCamera.GetComponent<HDRGlow>();
        Race.PrefabPool.GetInstance().GetPrefabCloneNoChange("CG/CG_2/BombAudioManager");
    }
    private Vector3 _orginPos;
    private Quaternion _orginRotation;
    private float _orginFieldView;
    public void fasheHeDan(int time)
    {
        _orginPos = _mainCamera.transform.position;
        _orginRotation = _mainCamera.transform.rotation;
        _orginFieldView = cameraMain.fieldOfView;

        fasheche = Race.PrefabPool.GetInstance().GetPrefabCloneNoChange("CG/CG_2/HeDanFaShe");
        Race.Utilities.setLayerWithName(fasheche, "Tank", true);
        // The camera's parent is moved onto the launcher clone with its rotation cleared, so
        // Animator state 100 plays relative to it; doFasheHeDan later puts the parent back at the
        // origin.
        _mainCamera.transform.parent.position = fasheche.transform.position;
        _mainCamera.transform.parent.localRotation = Quaternion.identity;
        cameraMain.fieldOfView = 60.0f;
        _anim.enabled = true;
        _anim.SetInteger("Int", 100);

        GameObject prefabClock = Race.PrefabPool.GetInstance().GetPrefab("UIPrefab/Guide/TimerClock");
        UI = NGUITools.AddChild(_UIRoot2D, prefabClock);
        UI.name = "TimerClock";

        _kuang = UI.transform.Find("Kuang").gameObject;
        // Scales Kuang vertically by the screen aspect relative to 16:9: 1920x1080 gives
        // 1080/1920*16/9 = 1, while 2048x1536 gives 0.75*16/9 ≈ 1.33.
        _kuang.transform.localScale = new Vector3(1.0f,1.0f * Screen.height / Screen.width * 16.0f/9.0f,1.0f);
        _kuangWai = UI.transform.Find("Kuang/Wai").gameObject;
        // The clock UI is moved far from the rest of UIRoot2D and is seen through its own Camera
        // child, whose rect the scale steps animate.
        UI.transform.localPosition = new Vector3(0, -10000, 0);
        _clock = UI.transform.Find("Timer").gameObject.GetComponent<TimerClock>();
        _clock.gameObject.SetActive(false);
        // time is in seconds while updateText takes milliseconds, so time 30 passes 30000; the
        // clock stays hidden until 3 seconds into the flight and only runs after scaleSmall calls
        // restart.
        _clock.maxSecond = time;
        _clock.updateText(time*1000);
        UICamera = UI.transform.Find("Camera").gameObject.GetComponent<Camera>();
        GameObject prefabScreen = Race.PrefabPool.GetInstance().GetPrefab("Effect/UI/StoryScreen");
        _screenEffect = NGUITools.AddChild(UI, prefabScreen);
        _kuang.SetActive(false);
        _kuangWai.SetActive(false);
        UICamera.rect = new Rect(0,0, 1, 1);
        StartCoroutine(doFasheHeDan());
    }
    private IEnumerator doFasheHeDan()
    {
        AudioSource audioFaShe = BombAudioManager.getInstance().playSound(fasheche.transform.Find("HeDan"), BombAudioManager.getInstance().soundBombLanucher, false, 1.0f); 
        yield return new WaitForSeconds(7);
        audioFaShe.Stop();
        hedan = Race.PrefabPool.GetInstance().GetPrefabCloneNoChange("CG/CG_2/StoryHeDan");
        Race.Utilities.setLayerWithName(hedan, "Tank", true);
        // The parent is reset first and the saved world pose written afterwards, so the camera
        // ends exactly where it was before the launch.
        _mainCamera.transform.parent.position = Vector3.zero;
        _mainCamera.transform.position = _orginPos;
        _mainCamera.transform.rotation = _orginRotation;
        cameraMain.fieldOfView = _orginFieldView;
        _anim.SetInteger("Int", 0);
        _anim.enabled = false;
        _isRotationSky = true;
        // From here the public camera field points at the StoryHeDan clone's camera, which the
        // scale steps resize, so they must not start before this coroutine passes its 7-second
        // wait.
        camera = hedan.transform.Find("Camera").gameObject.GetComponent<Camera>();
        skyMat = camera.gameObject.GetComponent<Skybox>().material;
        if (skyMat != null)
        {
            skyMat.SetFloat("_Rotation", 164.0f);
        }

        node = hedan.transform.Find("HeDan").gameObject;
        daodan = node.transform.Find("HeDan").gameObject;
        camera.rect = new Rect(0, 0, 1, 1);
        _screenEffect.SetActive(false);
        GameObject prefabScreenLoop = Race.PrefabPool.GetInstance().GetPrefab("Effect/UI/StoryScreen_Loop");
        _screenEffectLoop = NGUITools.AddChild(UI, prefabScreenLoop);
        _audioBombFly = BombAudioManager.getInstance().playSound(hedan.transform, BombAudioManager.getInstance().soundBombFly, true, 1.0f); 
        yield return new WaitForSeconds(3);
        if (_clock != null)
        {
            _clock.gameObject.SetActive(true);
        }
        if (_kuang != null)
        {
            _kuang.SetActive(true);
        }
        Battle.FightModule.GetInstance().storyNext(1);
        Battle.FightModule.GetInstance().storyRefresh(1);
     }

    public void scaleSmall()
    {
        StartCoroutine(doScaleSmall());
    }
    /// <summary>
    /// Shrinks both views by step for count frames: from (0,0,1,1), seven steps of 0.1 reach about
    /// (0,0.7,0.3,0.3), the top-left corner. The countdown then restarts with onTimerEnd as its end
    /// callback, alongside a looping clock sound.
    /// </summary>
    private IEnumerator doScaleSmall()
    {
        if (_kuangWai != null)
        {
            _kuangWai.SetActive(true);
        }
        int index = 0;
        while (index < count)
        {
            camera.rect = new Rect(camera.rect.x, camera.rect.y + step, camera.rect.width - step, camera.rect.height - step);
            UICamera.rect = new Rect(UICamera.rect.x, UICamera.rect.y + step, UICamera.rect.width - step, UICamera.rect.height - step);
            yield return null;
            index++;
        }
        if (fasheche != null)
        {
            fasheche.SetActive(false);
        }
        _audioBombFly.Stop();

        if (_clock != null)
        {
            _clock.restart(onTimerEnd);
            _audioClock = BombAudioManager.getInstance().playSound(_clock.transform, BombAudioManager.getInstance().soundTimeClock, true, 1.0f); 
        }
        BattleControl.GetInstance().enter();
        Battle.FightModule.GetInstance().storyNext(1);
        Battle.FightModule.GetInstance().storyRefresh(1);
    }
    /// <summary>
    /// Shared by both scale coroutines, so scaleBig reverses exactly what scaleSmall applied.
    /// </summary>
    private float step = 0.1f;
    private int count = 7;

    public void scaleBig()
    {
        // Stops the countdown and the clock sound started in doScaleSmall, so this must follow
        // scaleSmall.
        _clock.stop();
        _audioClock.Stop();
        StartCoroutine(doScaleBig());
    }
    /// <summary>
    /// After growing the views back, gives the fly sound one second, hides daodan, puts the skyboom
    /// clone at node's origin with unit scale, then 2.5 seconds later hides the clock UI, reports
    /// step 4 and destroys both clones.
    /// </summary>
    private IEnumerator doScaleBig()
    {
        yield return new WaitForSeconds(0.5f);
        int index = 0;
        while (index < count)
        {
            camera.rect = new Rect(camera.rect.x, camera.rect.y - step, camera.rect.width + step, camera.rect.height + step);
            UICamera.rect = new Rect(UICamera.rect.x, UICamera.rect.y - step, UICamera.rect.width + step, UICamera.rect.height + step);
            yield return null;
            index++;
        }
        if (_kuangWai != null)
        {
            _kuangWai.SetActive(false);
        }
        _audioBombFly.Play();
        yield return new WaitForSeconds(1);
        daodan.SetActive(false);
        _audioBombFly.Stop();
        GameObject bombAnim = Race.PrefabPool.GetInstance().GetPrefabClone("CG/CG_2/skyboom");
        Race.Utilities.setLayerWithName(bombAnim, "Tank", true);
        bombAnim.transform.parent = node.transform;
        bombAnim.transform.localPosition = new Vector3(0,0,0);
        bombAnim.transform.localScale = new Vector3(1,1,1);
        BombAudioManager.getInstance().playSound(bombAnim.transform, BombAudioManager.getInstance().soundBombExplose, false, 1.0f); 
        yield return new WaitForSeconds(2.5f);
        UI.SetActive(false);
        Battle.FightModule.GetInstance().storyNext(4);
        Battle.FightModule.GetInstance().storyRefresh(4);
        DestroyImmediate(hedan);
        DestroyImmediate(fasheche);
        _isRotationSky = false;
    }

    private GameObject UI;
    private Camera UICamera;
    private  TimerClock _clock;
    /// <summary>
    /// Completion callback handed to TimerClock.restart; forwards the timeout to
    /// FightModule.doTimerEnd.
    /// </summary>
    public void onTimerEnd()
    {
         Battle.FightModule.GetInstance().doTimerEnd();
    }
    public TimerClock getTimerClock()
    {
        return _clock;
    }
}
