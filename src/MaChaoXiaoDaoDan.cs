/*
 * Runs a plane fly-by and, in parallel, a strike that hits each target in turn. begin stores the
 * unit, the attack data and the optional callbacks. It then starts doFlyPlane and doLogic as
 * separate coroutines. doLogic takes over the camera and animator and puts an explosion on every
 * target's hit point 0.2 s apart, each with damage and sound delayed by 0.6 s. It then restores
 * the camera, lets the unit continue and, 5 s later, clears effects, calls the end callback and
 * destroys this component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MaChaoXiaoDaoDan : SuperSkillBase
{
    public delegate void onBomb( int index ,Vector3 position, Vector3 sceneDir);
    public delegate void onEnd();

    private onBomb _callbackBomb;
    private onEnd _callbackEnd;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void begin(Unit unit, Battle.OnceData once, onBomb callbackBomb, onEnd callbackEnd)
    {
        _unit = unit;
        _once = once;
        _callbackBomb = callbackBomb;
        _callbackEnd = callbackEnd;

        initSceneParam(unit);

        // The plane coroutine shares no waits with doLogic, so both are timed independently from
        // the call to begin.
        StartCoroutine(doFlyPlane(PlaneFly.Type.f22, 1));

        StartCoroutine(doLogic());
    }


    IEnumerator doLogic()
    {
        yield return new WaitForSeconds(1.5f);


        _scriptCamera.saveLookAt();
        _scriptRotate.enabled = false;

        _cameraBase.position = _cameraBasePos;
        _cameraBase.rotation = Quaternion.LookRotation(_cameraBaseDir);

        _anim.enabled = true;
        if (_unit.isAttack)
        {
            _anim.SetInteger("Int", 1021);
        }
        else
        {
            _anim.SetInteger("Int", 1022);
        }

        yield return new WaitForSeconds(0.9f);

        // Damage and sound are both delayed by this value so the hit number and the bang line up;
        // the effect is placed at once.
        float hitDelay = 0.6f;
        // Trace with three targets. Effects are placed at 2.4, 2.6 and 2.8 s, and their damage
        // shows at 3.0, 3.2 and 3.4 s. The loop ends at 3.0 s, and the camera is restored at 4.2 s
        // after the 0.6 s and 0.6 s waits below.
        for (int index = 0; index < _once.hitList.Length; ++index)
        {
            Battle.TargetData hitData = _once.hitList[index];

            Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
            // The same 0.6 s goes to hitDelay and to PlayDelayed, so the damage and the explosion
            // sound arrive together.
            targetUnit.hitDelay(hitData, 0, 1, hitDelay);


            GameObject effectBomb = _fightEffectManager.getFitSkill((int)Battle.SkillEffectPool.Type.fitfire_machao_xiaodaodan).gameObject;
            effectBomb.transform.position = targetUnit.skillHitPoint.position;
            effectBomb.transform.rotation = Quaternion.LookRotation(_sceneDir, Vector3.up);


            _superEffectList[_superEffectLength] = effectBomb;
            _superEffectLength++;

            AudioSource soundHit = effectBomb.AddComponent<AudioSource>();
            soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
            soundHit.playOnAwake = false;
            soundHit.PlayDelayed(hitDelay);
            if (_callbackBomb != null)
            {
                // The callback fires as each effect is placed, before that target's delayed
                // damage. It gets the loop index and the target's hit point.
                _callbackBomb(index, targetUnit.skillHitPoint.position, _sceneDir);
            }


            yield return new WaitForSeconds(0.2f);
        }
        // This wait covers the last target's delayed hit before the camera is handed back.
        yield return new WaitForSeconds(hitDelay);

        yield return new WaitForSeconds(0.6f);

        _anim.SetInteger("Int", 0);
        _anim.enabled = false;
        _cameraBase.localPosition = Vector3.zero;
        _cameraBase.localRotation = Quaternion.identity;
  
          _scriptCamera.resetLookDown();
        _scriptRotate.enabled = true;

        // The unit moves on here, while this component lives another 5 s so pooled effects finish
        // before clearSuperEffect.
        _unit.nextOnce(0.1f);

        yield return new WaitForSeconds(5);


        doEnd();
    }

    void doEnd()
    {
        clearSuperEffect();
        if (_callbackEnd != null)
        {
            _callbackEnd();
        }
        // This is the final step; destroying the component also ends its coroutines.
        DestroyImmediate(this);
    }
}
