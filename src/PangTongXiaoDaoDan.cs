/*
 * Plays a strike that first shows a screen-wide pooled overlay from UIPool, then hits each target
 * in turn. The overlay stays up for the whole camera takeover. begin stores the unit, the attack
 * data and the optional callbacks, then starts doLogic. doLogic places an explosion on every
 * target 0.2 s apart, each with damage and sound delayed by 0.6 s. It then restores the camera,
 * returns the overlay to its pool and lets the unit continue. 5 s later it clears effects, calls
 * the end callback and destroys this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PangTongXiaoDaoDan : SuperSkillBase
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

        StartCoroutine(doLogic());
    }


    IEnumerator doLogic()
    {
        yield return new WaitForSeconds(1.5f);

        // getLod returns null when no prefab was registered under this key through loadPrefab.
        // Otherwise it spawns an instance from the named pool.
        Transform screenLoop = Battle.UIPool.getInstance().getLod((int)Battle.UIPool.Type.screen_loop);
        if (screenLoop != null)
        {
            // The overlay is spawned at the pool object's world position, so its local placement
            // and scale are reset here.
            screenLoop.localPosition = Vector3.zero;
            screenLoop.localScale = Vector3.one;
        }


        _scriptCamera.saveLookAt();
        _scriptRotate.enabled = false;

        _cameraBase.position = _cameraBasePos;
        _cameraBase.rotation = Quaternion.LookRotation(_cameraBaseDir);

        _anim.enabled = true;
        if (_unit.isAttack)
        {
            _anim.SetInteger("Int", 1051);
        }
        else
        {
            _anim.SetInteger("Int", 1052);
        }

        yield return new WaitForSeconds(0.8f);

        // Both hitDelay and PlayDelayed use this value, so the damage number and the bang appear
        // together.
        float hitDelay = 0.6f;
        // Trace with two targets. Effects are placed at 2.3 and 2.5 s, and their damage lands at
        // 2.9 and 3.1 s. The loop ends at 2.7 s, and the camera is restored at 4.3 s after the 0.6
        // s and 1 s waits.
        for (int index = 0; index < _once.hitList.Length; ++index)
        {
            Battle.TargetData hitData = _once.hitList[index];

            Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
            targetUnit.hitDelay(hitData, 0, 1, hitDelay);


            GameObject effectBomb = _fightEffectManager.getFitSkill((int)Battle.SkillEffectPool.Type.fitfire_pangtong_xiaodaodan).gameObject;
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
                // The callback fires at placement time with the loop index and the target's hit
                // point, ahead of the delayed damage.
                _callbackBomb(index, targetUnit.skillHitPoint.position, _sceneDir);
            }


            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(hitDelay);

        yield return new WaitForSeconds(1);

        _anim.SetInteger("Int", 0);
        _anim.enabled = false;
        _cameraBase.localPosition = Vector3.zero;
        _cameraBase.localRotation = Quaternion.identity;

        _scriptCamera.resetLookDown();
        _scriptRotate.enabled = true;
      

        // The overlay goes back to the same named pool that getLod spawned it from, once the
        // camera is restored.
        Battle.UIPool.getInstance().destoryBattleNumber(screenLoop);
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
        // Destroying the component is the last step and also ends any of its coroutines.
        DestroyImmediate(this);
    }
}
