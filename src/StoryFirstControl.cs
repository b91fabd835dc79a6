/*
 * Stages a looping background battle and two camera cutscenes. Awake clones the Points and
 * Animation prefabs, gathers the children of the jiqiang, huopao and hit groups as fire points,
 * preloads two pooled effects and builds three live tanks and two dead-tank objects. init places
 * them on waypoints and starts one coroutine per fire point and per tank, each repeating a fire,
 * wait and clean-up cycle until stop sets _isEnd. lookScene and openDoor drive the main camera
 * through an Animator state, hand it back after a fixed time and call the stored onActionEnd
 * callback, while hitTank and deadTank swap live tanks for wreck effects.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Utility;
using System.Collections.Generic;

public class StoryFirstControl : MonoBehaviour
{
    public delegate void onActionEnd();

    /// <summary>
    /// Set by Awake and cleared by destory; getInstance returns null outside that span.
    /// </summary>
    private static StoryFirstControl _instance;
    private Transform[] jiqiangList;
    private Transform[] huopaoList;
    private Transform[] hitList;
    private GameObject[] tankList;
    private GameObject[] deadTankList;
    private Transform cameraBasePos;
    private GameObject _animation;
    private GameObject _objPoints;
    private Animator _doorAnim;
    protected Battle.SkillEffectPool _fightEffectManager;
    protected BombManager _bombManager;
    protected Battle.UIPool _uiManager;
    /// <summary>
    /// Read only at the top of each fight loop, so after stop every loop finishes its current
    /// cycle, waits and clean-up included, before exiting.
    /// </summary>
    private bool _isEnd;
    private AudioClip _soundJiQiang;
    private AudioClip _soundFire;
    private AudioClip _soundHit;

    private GameObject _mainCamera;
    protected Animator _anim;
    protected Transform _cameraBase;
    protected CameraMove _scriptCamera;
    protected RotateCamera _scriptRotate;
    /// <summary>
    /// One slot shared by lookScene and openDoor: if one is called while the other's coroutine is
    /// still waiting, both coroutines end by invoking the later callback.
    /// </summary>
    private onActionEnd _onActionEnd;
    /// <summary>
    /// Requires the Points clone to have children named jiqiang, huopao, hit and camera; the first
    /// three are copied into arrays in child order, each entry later getting its own coroutine.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        _fightEffectManager = Battle.SkillEffectPool.getInstance();
        _bombManager = BombManager.getInstance();
        _uiManager = Battle.UIPool.getInstance();
        _objPoints = Race.PrefabPool.GetInstance().GetPrefabCloneNoChange("Scene/desert2/Points");
        Transform pointJiQiang = _objPoints.transform.Find("jiqiang");
        jiqiangList = new Transform[pointJiQiang.childCount];
        for (int i = 0; i < pointJiQiang.childCount; i++)
        {
            jiqiangList[i] = pointJiQiang.GetChild(i);
        }
        Transform pointHuoPao = _objPoints.transform.Find("huopao");
        huopaoList = new Transform[pointHuoPao.childCount];
        for (int i = 0; i < pointHuoPao.childCount; i++)
        {
            huopaoList[i] = pointHuoPao.GetChild(i);
        }
        Transform pointHit = _objPoints.transform.Find("hit");
        hitList = new Transform[pointHit.childCount];
        for (int i = 0; i < pointHit.childCount; i++)
        {
            hitList[i] = pointHit.GetChild(i);
        }

        cameraBasePos = _objPoints.transform.Find("camera");
        
        _animation = Race.PrefabPool.GetInstance().GetPrefabCloneNoChange("Scene/desert2/Animation");
        _doorAnim = _animation.transform.Find("desert2_men").gameObject.GetComponent<Animator>();
        _doorAnim.enabled = false;
        _soundJiQiang = AudioClipManager.getInstance().soundJiQiang;
        _soundFire = AudioClipManager.getInstance().soundPaoFire;
        _soundHit = AudioClipManager.getInstance().soundBombExplosion;

        // Registers the effect types that doingJiQiangFighting and doingMissileFighting take from
        // the pool.
        _fightEffectManager.loadPrefab("Effect/Battle/FitSkill/Boss_2_JiQiangFire", (int)Battle.SkillEffectPool.Type.fitfire_boss_jiqiang_fire, 10);
        _fightEffectManager.loadPrefab("Effect/Battle/Hit/Desert2_HongZha", (int)Battle.SkillEffectPool.Type.fitfire_story_bomb, 10);


        // Each tank is an empty wrapper named tankN holding a child called Model, which
        // startTankFight looks up; indices 0 and 1 get the M1A2 model and index 2 the 99a model.
        // The wrapper sits at the origin here, and init moves it with its shadow.
        tankList = new GameObject[3];
        for (int i = 0; i < tankList.Length; i++)
        {
            GameObject tank = new GameObject("tank" + i);
            tankList[i] = tank;
            string path = string.Empty;
            if (i == 0 || i == 1)
            {
                path = "Unit/Prefab/M1A2"; 
            }
            else if (i == 2 || i == 3)
            {
                path = "Unit/Prefab/99a";  
            }

            GameObject model = Race.PrefabPool.GetInstance().GetPrefabCloneNoChange(path);
            model.transform.parent = tank.transform;
            model.transform.localPosition = Vector3.zero;
            model.transform.localRotation = Quaternion.identity;
            model.name = "Model";
            GameObject prefabShadows = Race.PrefabPool.GetInstance().GetPrefab("Effect/Battle/Shadows");
            GameObject shadows = NGUITools.AddChild(tank, prefabShadows);
            shadows.transform.position = tank.transform.position + new Vector3(0, -0.1f, 0);

            Race.Utilities.SetLayer(tank, LayerMask.NameToLayer("Tank"), true);
        }

        // Both dead-tank wrappers hold a Die_Tank_01 clone and are placed on path 0 by init.
        deadTankList = new GameObject[2];
        for (int i = 0; i < deadTankList.Length; i++)
        {
            GameObject tank = new GameObject("dead" + i);
            deadTankList[i] = tank;
            string path = string.Empty;
            if (i == 0 || i == 1)
            {
                path = "Effect/Battle/Die/Die_Tank_01"; 
            }
           
            GameObject model = Race.PrefabPool.GetInstance().GetPrefabCloneNoChange(path);
            model.transform.parent = tank.transform;
            model.transform.localPosition = Vector3.zero;
            model.transform.localRotation = Quaternion.identity;
            model.name = "Model";

            Race.Utilities.SetLayer(tank, LayerMask.NameToLayer("Tank"), true);
        }
    }

    public static StoryFirstControl getInstance()
    {
        return _instance;
    }
    public static void destory()
    {
        _instance = null;
    }
    void Start()
    {
        
    }
    /// <summary>
    /// Needs paths[0] with at least 4 waypoints and paths[2] with at least 3: tank 0 goes to path 0
    /// point 3, tanks 1 and 2 to path 2 points 0 and 2, the wrecks to path 0 points 0 and 2. The
    /// main camera needs a parent and Animator, CameraMove and RotateCamera components.
    /// </summary>
    public void init(GameObject mainCamera, WaypointCircuit[] paths)
    {
        _mainCamera = mainCamera;
        _cameraBase = mainCamera.transform.parent;
        _anim = mainCamera.GetComponent<Animator>();
        _scriptCamera = _mainCamera.GetComponent<CameraMove>();
        _scriptRotate = _mainCamera.GetComponent<RotateCamera>(); 

        //Tank
        tankList[0].transform.position = paths[0].Waypoints[3].position;
        tankList[1].transform.position = paths[2].Waypoints[0].position;
        tankList[2].transform.position = paths[2].Waypoints[2].position;
        //DeadTank
        deadTankList[0].transform.position = paths[0].Waypoints[0].position;
        deadTankList[1].transform.position = paths[0].Waypoints[2].position;

        //战斗
        startJiQiangFight();
        startHuoPaoFight();
        startMissileFight();
        startTankFight();
    }

    public void stop()
    {
        _isEnd = true;
    }

    /// <summary>
    /// Disables RotateCamera and moves the camera base onto the Points camera marker so Animator
    /// state 98 plays from there.
    /// </summary>
    public void lookScene(onActionEnd onActionEnd)
    {
        _onActionEnd = onActionEnd;
        _scriptRotate.enabled = false;
        _cameraBase.position = cameraBasePos.position;
        _cameraBase.rotation = cameraBasePos.rotation;
        _anim.enabled = true;
        _anim.SetInteger("Int", 98);
        StartCoroutine(doLookingScene());
    }
    /// <summary>
    /// After 4.2 seconds saves the camera's world pose, returns the base to its local origin and
    /// re-applies the pose, so the camera stays where the animation left it instead of jumping with
    /// the base; tank 1 then becomes a Die_Tank_01 wreck before the callback runs.
    /// </summary>
    private IEnumerator doLookingScene()
    {
        yield return new WaitForSeconds(4.2f);
        Vector3 savePosition = _mainCamera.transform.position;
        Quaternion saveRotation = _mainCamera.transform.rotation;

        _anim.SetInteger("Int", 0);
        _anim.enabled = false;
        _cameraBase.localPosition = Vector3.zero;
        _cameraBase.localRotation = Quaternion.identity;
        _scriptRotate.enabled = true;

        _mainCamera.transform.position = savePosition;
        _mainCamera.transform.rotation = saveRotation;
        deadTank(1, 0);
        if (_onActionEnd != null)
        {
            _onActionEnd();
        }
    }

    public void hitTank()
    {
        StartCoroutine(doHitingTank());
    }
    /// <summary>
    /// Tank 0 becomes a Die_Tank_02 wreck at 0.5 seconds and tank 2 a Die_Tank_01 wreck at 4
    /// seconds.
    /// </summary>
    private IEnumerator doHitingTank()
    {
        yield return new WaitForSeconds(0.5f);
        deadTank(0, 1);
        yield return new WaitForSeconds(3.5f);
        deadTank(2, 0);
    }

    public void openDoor(onActionEnd onActionEnd)
    {
        _onActionEnd = onActionEnd;
        _scriptRotate.enabled = false;
        _cameraBase.position = cameraBasePos.position;
        _cameraBase.rotation = cameraBasePos.rotation;
        _anim.enabled = true;
        _anim.SetInteger("Int", 99);
        _doorAnim.enabled = true;
        StartCoroutine(doOpeningDoor());
    }
    /// <summary>
    /// Timeline from openDoor: warning UI and sound at 0 s, shakeCamera at 0.5 s, the returned
    /// AudioSource destroyed and the warning given back to the UI pool at 3 s, and at 5.5 s the
    /// camera returned to its base with RotateCamera on, then the callback.
    /// </summary>
    private IEnumerator doOpeningDoor()
    {
        Transform warning = _uiManager.getLod((int)Battle.UIPool.Type.boss_come);
        warning.localScale = new Vector3(1, 1, 1);
        AudioSource sound = AudioClipManager.getInstance().playSound( warning , AudioClipManager.getInstance().soundWarning, false, 1.0f);

        yield return new WaitForSeconds(0.5f);
        BattleControl.GetInstance().shakeCamera(4.5f, 30);
  
        yield return new WaitForSeconds(2.5f);
        Destroy(sound);
        _uiManager.destoryBattleNumber(warning);

        yield return new WaitForSeconds(2.5f);
        _anim.SetInteger("Int", 0);
        _anim.enabled = false;
        _cameraBase.localPosition = Vector3.zero;
        _cameraBase.localRotation = Quaternion.identity;
        _scriptRotate.enabled = true;
        if (_onActionEnd != null)
        {
            _onActionEnd();
        }
    }

    public void startJiQiangFight()
    {
        for (int i = 0; i < jiqiangList.Length; i++)
        {
            StartCoroutine(doingJiQiangFighting(jiqiangList[i]));
        }
    }
    /// <summary>
    /// Per cycle: a 0.1–2.5 s delay, the pooled effect set on the point, a looping AudioSource at
    /// volume 0.1 for 1.8–2.5 s, then effect returned and source removed, then a 2.5–3.5 s rest.
    /// The random first delay staggers points started in the same frame.
    /// </summary>
    private IEnumerator doingJiQiangFighting(Transform firePoint)
    {
        while (!_isEnd)
        {
            yield return new WaitForSeconds(Random.Range(0.1f, 2.5f));
            Transform effectJiqiang = _fightEffectManager.getFitSkill((int)Battle.SkillEffectPool.Type.fitfire_boss_jiqiang_fire);
            effectJiqiang.position = firePoint.position;
            effectJiqiang.rotation = firePoint.rotation;
            // Each cycle adds its own AudioSource and destroys it before the next, so this loop
            // keeps at most one on the point.
            AudioSource sound = firePoint.gameObject.AddComponent<AudioSource>();
            sound.clip = _soundJiQiang;
            sound.loop = true;
            sound.playOnAwake = false;
            sound.volume = 0.1f;
            sound.Play();
            yield return new WaitForSeconds(Random.Range(1.8f, 2.5f));
            _fightEffectManager.destoryBattleEffect(effectJiqiang);
            DestroyImmediate(sound);
            yield return new WaitForSeconds(Random.Range(2.5f, 3.5f));
        }
    }


    public void startHuoPaoFight()
    {
        for (int i = 0; i < huopaoList.Length; i++)
        {
            StartCoroutine(doingHuoPaoFighting(huopaoList[i]));
        }
    }
    /// <summary>
    /// Same cycle shape, but each shot also launches a pooled bomb on a ParaboleMove; index counts
    /// this loop's shots only.
    /// </summary>
    private IEnumerator doingHuoPaoFighting(Transform firePoint)
    {
        int index = 0;
        while (!_isEnd)
        {
            yield return new WaitForSeconds(Random.Range(0.1f, 2.5f));
            Transform effectFire = _fightEffectManager.getBattleEffect(Battle.SkillEffectPool.Type.fire_artillery);
            effectFire.position = firePoint.position;
            effectFire.rotation = firePoint.rotation;
            AudioSource sound = firePoint.gameObject.AddComponent<AudioSource>();
            sound.clip = _soundFire;
            sound.loop = false;
            sound.playOnAwake = false;
            sound.volume = 0.5f;
            sound.Play();
            GameObject effectBome = _bombManager.getBattleBomb(BombManager.Type.tank).gameObject;
            effectBome.transform.position = firePoint.position;
            effectBome.transform.rotation = firePoint.rotation;
            // Integer Random.Range excludes its upper bound, so the target lies 30 to 149 units
            // along the point's forward, then is set to height 0.1: from (0,5,0) facing (0,0,1)
            // with 100 it becomes (0,0.1,100).
            Vector3 targetPosition = firePoint.position + firePoint.TransformVector(Vector3.forward).normalized * Random.Range(30, 150);
            targetPosition.y = 0.1f;
            // Removes whatever BaseMoveLogic the pooled bomb carries before adding the
            // ParaboleMove that drives this shot.
            DestroyImmediate(effectBome.GetComponent<BaseMoveLogic>());
            ParaboleMove script = effectBome.AddComponent<ParaboleMove>();
            script.enabled = true; 
            script._index = index;
            script.setParam(null, targetPosition, bomeFinish, 150, effectBome.transform.position, -25f, 25f, false, false, true);
            index++;

            yield return new WaitForSeconds(1.5f);
            DestroyImmediate(sound);
            yield return new WaitForSeconds(Random.Range(2.5f, 3.5f));
        }
    }
    /// <summary>
    /// Completion callback for each ParaboleMove: places a pooled hit_ground effect at the mover's
    /// _endPosition, upright.
    /// </summary>
    private void bomeFinish(BaseMoveLogic script)
    {
        GameObject effectBome = _fightEffectManager.getBattleEffect(Battle.SkillEffectPool.Type.hit_ground).gameObject;
        effectBome.transform.position = script._endPosition;
        effectBome.transform.rotation = Quaternion.identity; 
        AudioManager.getInstance().getBattleSound(AudioManager.Type.com_hit);
    }

    public void startMissileFight()
    {
        for (int i = 0; i < hitList.Length; i++)
        {
            StartCoroutine(doingMissileFighting(hitList[i]));
        }
    }
    /// <summary>
    /// Per cycle: effect placed after a 0.1–2.5 s delay, sound added 0.5 s later, both cleared 2.5
    /// s after that, then a 1.5–4.5 s rest.
    /// </summary>
    private IEnumerator doingMissileFighting(Transform firePoint)
    {
        while (!_isEnd)
        {
            yield return new WaitForSeconds(Random.Range(0.1f, 2.5f));
            Transform effectHongZha = _fightEffectManager.getFitSkill((int)Battle.SkillEffectPool.Type.fitfire_story_bomb);
            effectHongZha.position = firePoint.position;
            effectHongZha.rotation = firePoint.rotation;
            yield return new WaitForSeconds(0.5f);
            AudioSource sound = firePoint.gameObject.AddComponent<AudioSource>();
            sound.clip = _soundHit;
            sound.loop = false;
            sound.playOnAwake = false;
            sound.volume = 0.5f;
            sound.Play();
            yield return new WaitForSeconds(2.5f);
            _fightEffectManager.destoryBattleEffect(effectHongZha);
            DestroyImmediate(sound);
            yield return new WaitForSeconds(Random.Range(1.5f, 4.5f));
        }
    }
    public void startTankFight()
    {
        for (int i = 0; i < tankList.Length; i++)
        {
            StartCoroutine(doingTankFighting(tankList[i].transform.Find("Model")));
        }
    }
    /// <summary>
    /// Needs the FirePoint path inside Model; the Animation component is optional. The loop also
    /// ends once deadTank hides the wrapper, checked after each random delay and before firing.
    /// </summary>
    private IEnumerator doingTankFighting(Transform tank)
    {
        Transform firePoint = tank.Find("Root/dipan/houzuoli/RotationPoint/FirePoint");
        Animation anim = tank.gameObject.GetComponent<Animation>();
        int index = 0;
        while (!_isEnd)
        {
            yield return new WaitForSeconds(Random.Range(0.1f, 2.5f));
            if (!tank.gameObject.activeInHierarchy)
            {
                break;
            }
            Transform effectFire = _fightEffectManager.getBattleEffect(Battle.SkillEffectPool.Type.fire_artillery);
            effectFire.position = firePoint.position;
            effectFire.rotation = firePoint.rotation;
            Transform effectFireYan = _fightEffectManager.getBattleEffect(Battle.SkillEffectPool.Type.common_yanwu);
            effectFireYan.position = tank.position;
            effectFireYan.rotation = tank.rotation;
            AudioSource sound = firePoint.gameObject.AddComponent<AudioSource>();
            sound.clip = _soundFire;
            sound.loop = false;
            sound.playOnAwake = false;
            sound.volume = 0.5f;
            sound.Play();
            if (anim != null)
            {
                anim.Play(Unit.anim_attack);
            }
            GameObject effectBome = _bombManager.getBattleBomb(BombManager.Type.tank).gameObject;
            effectBome.transform.position = firePoint.position;
            effectBome.transform.rotation = firePoint.rotation;
            Vector3 targetPosition = firePoint.position + firePoint.TransformVector(Vector3.forward).normalized * Random.Range(30, 150);
            Vector3 direction = targetPosition - firePoint.position;
            DestroyImmediate(effectBome.GetComponent<BaseMoveLogic>());
            LineMove script = effectBome.AddComponent<LineMove>();
            script.enabled = true;
            script._index = index;
            script.setParam(null, onTankBombFinsh, 200, direction.magnitude, direction.normalized, false, false);
            index++;

            yield return new WaitForSeconds(0.5f);
            DestroyImmediate(sound);
            yield return new WaitForSeconds(Random.Range(1.5f, 2.5f));
        }
    }
    private void onTankBombFinsh(BaseMoveLogic script)
    { 
    }



    /// <summary>
    /// type 0 gives Die_Tank_01 and any other value Die_Tank_02; the wreck is a fresh Instantiate
    /// taking the tank's pose, and hiding the tank also ends its doingTankFighting loop.
    /// </summary>
    private void deadTank(int index, int type)
    {
        GameObject tank = tankList[index];
        GameObject effectPrefab = null;
        if (type == 0)
        {
            effectPrefab = Race.PrefabPool.GetInstance().GetPrefab("Effect/Battle/Die/Die_Tank_01");
        }
        else
        {
            effectPrefab = Race.PrefabPool.GetInstance().GetPrefab("Effect/Battle/Die/Die_Tank_02");
        }

        GameObject wreck = Instantiate(effectPrefab);
        wreck.transform.position = tank.transform.position;
        wreck.transform.rotation = tank.transform.rotation;
        tank.SetActive(false);
        AudioClipManager.getInstance().playSound(wreck.transform, AudioClipManager.getInstance().soundDead, false, 1.0f);
    }
}
