/*
 * Plays a tank shot at its first target, using flags that doLogic sets over time and Update acts
 * on every frame. doLogic turns the turret toward the target, moves the camera out along the
 * firing line and fires a pooled shell effect. It later switches the camera to follow the shell
 * and pull back. Update turns the turret, moves the camera for the current camera state and moves
 * the shell, which slows in camera state 1 and speeds up in state 2. Once the shell passes the
 * target point, onSmallBomeFinish damages every target. Finally the camera is restored and the
 * next action queued; five seconds later the effects are cleared and the component destroyed.
 */
using UnityEngine;
using System.Collections;
using Race;
using Battle;

public class SunJianChuanJiaDan : SuperSkillBase
{
    /// <summary>
    /// 0 leaves the camera alone; 1 moves it toward _lookPos looking at the fire point; 2 moves it
    /// toward _lookPos2 at 60 % speed looking at the shell.
    /// </summary>
    private int cameraState = 0;
    private float moveSpeed = 100f;
    private float curSpeed = 0f;
    private float deceleration = 80f;
    private float acceleration = 80f;
	private Vector3 _lookPos;
    private Vector3 _lookPos2;
    private GameObject smallBombEffect;

    private bool isBombMove = false;
    private bool isPaoMove = false;
    private Vector3 beginPos;
    private Vector3 endPos;
    private Vector3 forword;
    private Vector3 forwordPao;

    private Unit targetUnit;

    private Tank tank;

	private float _turnSpeedPao = 5f;
	// Use this for initialization
    
	void Start () 
    {

	}

	// Update is called once per frame
	void Update () 
    {
        if (isPaoMove)
        {
            // The goal rotation is the look rotation toward the target with a further 90° turn
            // about the vertical axis.
            Quaternion rotation = Quaternion.LookRotation(forwordPao, Vector3.up) * Quaternion.Euler(new Vector3(0, 90, 0));
            float angleRotate = Quaternion.Angle(rotation, tank.RotationPoint.rotation);
            if (angleRotate > 1f)
            {
                // Lerping by deltaTime × 5 closes roughly 8 % of the remaining turn per frame at
                // 60 fps. Turning stops once the turret is within 1° of the goal.
                tank.RotationPoint.rotation = Quaternion.Lerp(tank.RotationPoint.rotation, rotation, Time.deltaTime * _turnSpeedPao);
            }
        }
        if (cameraState == 1)
        {
            _mainCamera.transform.position = Vector3.MoveTowards(_mainCamera.transform.position, _lookPos, Time.deltaTime * moveSpeed);
            _mainCamera.transform.LookAt(tank.firePoint.position);
        }
        else if (cameraState == 2)
        {
            _mainCamera.transform.position = Vector3.MoveTowards(_mainCamera.transform.position, _lookPos2, Time.deltaTime * moveSpeed * 0.6f);
            _mainCamera.transform.LookAt(smallBombEffect.transform.position);
        }



        if (isBombMove)
        {
            if (cameraState == 1)
            {
                // From its start speed of 30, deceleration of 80 brings the shell to rest after
                // 0.375 s, about 5.6 units out. It stays at 0 until state 2 adds 80 per second
                // each second.
                curSpeed = curSpeed - deceleration * Time.deltaTime;
            }
            else if (cameraState == 2)
            {
                curSpeed = curSpeed + acceleration * Time.deltaTime;
            }
            if (curSpeed < 0)
            {
                curSpeed = 0;
            }
            smallBombEffect.transform.position = smallBombEffect.transform.position + curSpeed * Time.deltaTime * forword.normalized;
            Vector3 gap = endPos - smallBombEffect.transform.position;
            // gap points back toward the shell once it has passed endPos, so a negative dot with
            // the firing direction means the target point was reached. This fires once because
            // isBombMove is cleared first.
            if (Vector3.Dot(gap, forword) < 0)
            {
                isBombMove = false;
                StartCoroutine(onSmallBomeFinish());
            }
            // Adds a 50° roll around the shell's own Z axis every frame.
            smallBombEffect.transform.rotation = smallBombEffect.transform.rotation * Quaternion.Euler(new Vector3(0, 0, 50));
        }
	}

    public void begin(Unit unit, OnceData once)
    {
        _unit = unit;
        _once = once;

        initSceneParam(unit);

        StartCoroutine(doLogic());
    }

    private IEnumerator doLogic()
    {
        // Casts the unit to Tank, which supplies the turret pivot and fire point used below.
        tank = _unit as Tank;

        // Only the first hit entry is used for aiming; onSmallBomeFinish damages all entries.
        targetUnit = BattleControl.GetInstance().getUnitById(_once.hitList[0].targetId);

        yield return new WaitForSeconds(1.2f);

        forwordPao = targetUnit._transform.position - tank.RotationPoint.position;

        _scriptCamera.saveLookAt();
        _scriptRotate.enabled = false;
        // The camera goal is 15 units beyond the fire point along the line to the target.
        _lookPos = tank.firePoint.position + forwordPao.normalized * 15f;
        cameraState = 1;
        isPaoMove = true;
        yield return new WaitForSeconds(1.2f);


        beginPos = tank.firePoint.position;
        endPos = targetUnit.hitPoint.position;

        forword = endPos - beginPos;
        smallBombEffect = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_sunjian_chuanjiadan_paodan).gameObject;
        smallBombEffect.transform.position = beginPos;
        smallBombEffect.transform.rotation = Quaternion.LookRotation(forword);

        _superEffectList[_superEffectLength] = smallBombEffect;
        _superEffectLength++;


        isBombMove = true;
        curSpeed = 30;
        GameObject fireEffect = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_sunjian_chuanjiadan_fire).gameObject;
        fireEffect.transform.position = tank.firePoint.position;
        fireEffect.transform.rotation = tank.firePoint.rotation;

        _superEffectList[_superEffectLength] = fireEffect;
        _superEffectLength++;

        if (_unit.anim!=null)
        {
            _unit.anim.Play(Unit.anim_attack);
        }

        yield return new WaitForSeconds(0.6f);
        cameraState = 2;
        // Holding _lookPos2 at _lookPos keeps the camera in place for 0.5 s while it turns to
        // watch the shell.
        _lookPos2 = _lookPos;

        yield return new WaitForSeconds(0.5f);
        // The goal then rises 25 units and moves 50 units back along the scene direction, which
        // pulls the view back.
        _lookPos2 = _lookPos + new Vector3(0, 25, 0) - _sceneDir.normalized * 50;

        yield return new WaitForSeconds(2.0f);
        cameraState = 0;
        _scriptCamera.resetLookDown();
        _scriptRotate.enabled = true;

        _unit.nextOnce(0.8f);
        isPaoMove = false;
        // Clearing isBombMove here also halts the shell; if it has not passed endPos by now,
        // onSmallBomeFinish is not started.
        isBombMove = false;

        yield return new WaitForSeconds(5.0f);
        doEnd();
        yield return null;
    }

    private IEnumerator onSmallBomeFinish()
    {
        // Each target gets the full hit as one part of one, plus an impact effect with its own
        // sound, 0.2 s after the previous target.
        for (int index = 0; index < _once.hitList.Length; index++)
        {
            TargetData hitData = _once.hitList[index];
            Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
            targetUnit.hit(hitData, 0, 1);
            GameObject hitEffect = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_sunjian_chuanjiadan).gameObject;
            hitEffect.transform.position = targetUnit.hitPoint.position;

            _superEffectList[_superEffectLength] = hitEffect;
            _superEffectLength++;

            // 撞击音效
            AudioSource soundHit = hitEffect.AddComponent<AudioSource>();
            soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
            soundHit.playOnAwake = false;
            soundHit.Play();

            yield return new WaitForSeconds(0.2f);
        }
    }

    private void doEnd()
    {
        clearSuperEffect();
        // No end callback exists in this class; only the effects are cleared and the component
        // removed.
        DestroyImmediate(this);
    }
}
