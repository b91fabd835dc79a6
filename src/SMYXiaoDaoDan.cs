/*
 * Plays a missile super skill that fires once per target. begin stores the unit, hit data and
 * callbacks, then starts doLogic. After 1.5 s, doLogic shows a pooled screen_loop UI element,
 * moves the camera to the skill view and starts an animation by side. Every 0.2 s it then places
 * one explosion effect on the next target's skillHitPoint, with a hit and a sound delayed by 0.6
 * s. After the last delayed hit has had time to land, it restores the camera, hands the screen
 * element to destoryBattleNumber and lets the unit continue. Five seconds later doEnd clears
 * effects, fires the end callback and destroys this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Battle;
using DG.Tweening;

public class SMYXiaoDaoDan : SuperSkillBase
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
        StartCoroutine(doLogic());
    }

    IEnumerator doLogic()
    {
        yield return new WaitForSeconds(1.5f);

        Transform screenLoop = Battle.UIPool.getInstance().getLod((int)UIPool.Type.screen_loop);
        // The element is reset to zero offset and unit scale only when getLod returned one.
        if (screenLoop != null) {
            screenLoop.localPosition = Vector3.zero;
            screenLoop.localScale = Vector3.one;
        }

        _scriptCamera.saveLookAt();
        _scriptRotate.enabled = false;
        _cameraBase.position = _cameraBasePos;
        _cameraBase.rotation = Quaternion.LookRotation(_cameraBaseDir);
        _anim.enabled = true;
        if (_unit.isAttack) {
            // Animation value 1051 is used when the unit is attacking and 1052 otherwise.
            _anim.SetInteger("Int", 1051);
        } else {
            _anim.SetInteger("Int", 1052);
        }
        yield return new WaitForSeconds(0.8f);
        float hitDelay = 0.6f;
        for (int index = 0; index < _once.hitList.Length; index++) {
            TargetData hitData = _once.hitList[index];
            Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
            // Each target takes a single hit, part 0 of 1, applied after hitDelay; the effect
            // appears at once and its sound is delayed by the same 0.6 s.
            targetUnit.hitDelay(hitData, 0, 1, hitDelay);
            GameObject effectBomb = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_smy_xiaodaodan).gameObject;
            effectBomb.transform.position = targetUnit.skillHitPoint.position;
            effectBomb.transform.rotation = UnityEngine.Quaternion.LookRotation(_sceneDir, UnityEngine.Vector3.up);
            _superEffectList[_superEffectLength] = effectBomb;
            _superEffectLength++;
            AudioSource soundHit = effectBomb.AddComponent<AudioSource>();
            soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
            soundHit.playOnAwake = false;
            soundHit.PlayDelayed(hitDelay);
            if (_callbackBomb != null) {
                // The callback gets the target's index in hitList and that target's hit point, not
                // the enemy centre.
                _callbackBomb(index, targetUnit.skillHitPoint.position, _sceneDir);
            }

            yield return new WaitForSeconds(0.2f);
        }
        // This wait lets the last delayed hit and sound finish. With 3 targets the loop ends 0.6 s
        // after it began, the last hit lands at 0.4 + 0.6 = 1.0 s, and the camera resets at 0.6 +
        // 0.6 + 1 = 2.2 s.
        yield return new WaitForSeconds(hitDelay);

        yield return new WaitForSeconds(1f);
        _anim.SetInteger("Int", 0);
        _anim.enabled = false;
        _cameraBase.localPosition = Vector3.zero;
        _cameraBase.localRotation = Quaternion.identity;
        _scriptCamera.resetLookDown();
        _scriptRotate.enabled = true;
        Battle.UIPool.getInstance().destoryBattleNumber(screenLoop);
        // nextOnce comes before the 5 s wait, so the unit continues while the explosion effects
        // stay recorded until doEnd.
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
