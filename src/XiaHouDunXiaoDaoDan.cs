/*
 * Plays a super skill that fires two missiles at each target. begin starts a plane fly-by through
 * doFlyPlane and starts doLogic. After 1.5 s, doLogic moves the camera to the skill view and
 * starts an animation by side, then waits 0.9 s. Every 0.2 s it fires one missile effect at a
 * target's skillHitPoint, with a hit and an explosion sound delayed by 0.6 s, two missiles per
 * target in hitList order. After the last delayed hit plus 0.6 s it restores the camera and lets
 * the unit continue, and 5 s later doEnd clears effects, fires the end callback and destroys this
 * component.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Battle;
using DG.Tweening;

public class XiaHouDunXiaoDaoDan : SuperSkillBase
{
    public delegate void onBomb(int index, Vector3 position, Vector3 sceneDir);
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

    public void begin(Unit unit, OnceData once, onBomb callbackBomb, onEnd callbackEnd)
    {
        _unit = unit;
        _once = once;
        _callbackBomb = callbackBomb;
        _callbackEnd = callbackEnd;
        initSceneParam(unit);
        StartCoroutine(doFlyPlane(PlaneFly.Type.f22,1.0f));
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
        if (_unit.isAttack) {
            // Animation value 1021 is used when the unit is attacking and 1022 otherwise.
            _anim.SetInteger("Int", 1021);
        } else {
            _anim.SetInteger("Int", 1022);
        }
        yield return new WaitForSeconds(0.9f);
        float hitDelay = 0.6f;
        // The loop runs twice per target, and missileIndex / 2 gives the target: missileIndex 0..3
        // gives targets 0,0,1,1 and hits 0,1,0,1 of 2.
        for (int missileIndex = 0; missileIndex < _once.hitList.Length * 2; missileIndex++) {
            int index = missileIndex / 2;
            TargetData hitData = _once.hitList[index];
            Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
            targetUnit.hitDelay(hitData, missileIndex%2, 2, hitDelay);
            GameObject effectBomb = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_xiahoudun_xiaodaodan).gameObject;
            effectBomb.transform.position = targetUnit.skillHitPoint.position;
            effectBomb.transform.rotation = UnityEngine.Quaternion.LookRotation(_sceneDir, UnityEngine.Vector3.up);
            _superEffectList[_superEffectLength] = effectBomb;
            _superEffectLength++;
            AudioSource soundHit = effectBomb.AddComponent<AudioSource>();
            soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
            soundHit.playOnAwake = false;
            soundHit.PlayDelayed(hitDelay);
            if (_callbackBomb != null) {
                // The callback receives missileIndex, which runs from 0 to twice the target count
                // minus 1, not the target's index.
                _callbackBomb(missileIndex, targetUnit.skillHitPoint.position, _sceneDir);
            }

            // Missiles go out 0.2 s apart, so with 2 targets the loop spans 0.8 s, and the last
            // missile, fired at 0.6 s, hits at 1.2 s.
            yield return new WaitForSeconds(0.2f);
        }
        // Waiting hitDelay after the loop covers the last delayed hit and sound. In the 2-target
        // example that is 0.8 + 0.6 = 1.4 s, then 0.6 s more before the camera resets.
        yield return new WaitForSeconds(hitDelay);

        yield return new WaitForSeconds(0.6f);
        _anim.SetInteger("Int", 0);
        _anim.enabled = false;
        _cameraBase.localPosition = Vector3.zero;
        _cameraBase.localRotation = Quaternion.identity;
        _scriptCamera.resetLookDown();
        _scriptRotate.enabled = true;
         
        // nextOnce runs before the 5 s wait, so the unit continues while the missile effects stay
        // recorded until doEnd.
        _unit.nextOnce(0.1f);
        yield return new WaitForSeconds(5f);
        doEnd();
    }

    private void doEnd()
    {
        clearSuperEffect();
        if (_callbackEnd != null) {
            _callbackEnd();
        }
        // DestroyImmediate removes only this component, after the end callback has fired.
        DestroyImmediate(this);
    }
}
