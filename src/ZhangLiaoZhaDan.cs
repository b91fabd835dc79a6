/*
 * Plays a three-bomb carpet strike. begin starts a plane fly-by through doFlyPlane and starts
 * doLogic, which launches one doHongZha coroutine every 0.3 s so the strikes overlap. Strike 0
 * moves the camera to the skill view and starts the animation. Each strike places a bomb effect at
 * a random spot around the enemy, hits every target with an explosion sound, shakes the camera and
 * fires the bomb callback. The last strike restores the camera and lets the unit continue, and 5 s
 * later doEnd clears effects, fires the end callback and destroys this component.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Battle;
using DG.Tweening;

public class ZhangLiaoZhaDan : SuperSkillBase
{
    public delegate void onBomb(int index, Vector3 position, Vector3 sceneDir);
    public delegate void onEnd();
    private onBomb _callbackBomb;
    private onEnd _callbackEnd;
    /// <summary>
    /// There are three strikes, started 0.3 s apart by doLogic.
    /// </summary>
    private int bombNumber = 3;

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
        StartCoroutine(doFlyPlane(PlaneFly.Type.b52, 1.0f));
        StartCoroutine(doLogic());
    }

    IEnumerator doLogic()
    {
        for (int index = 0; index < bombNumber; index++) {
            StartCoroutine(doHongZha(index));
            yield return new WaitForSeconds(0.3f);
        }
    }
    IEnumerator doHongZha(int bombIndex)
    {
        yield return new WaitForSeconds(1.5f);

        // Only strike 0 sets up the camera and animation, 1.5 s after begin and before any bomb
        // effect appears.
        if (bombIndex == 0) {
            _scriptCamera.saveLookAt();
            _scriptRotate.enabled = false;
            _cameraBase.position = _cameraBasePos;
            _cameraBase.rotation = Quaternion.LookRotation(_cameraBaseDir);
            _anim.enabled = true;
            if (_unit.isAttack) {
                // Animation value 1011 is used when the unit is attacking and 1012 otherwise.
                _anim.SetInteger("Int", 1011);
            } else {
                _anim.SetInteger("Int", 1012);
            }
        }
        yield return new WaitForSeconds(1f);
        float range = 10f;
        // x and z are each shifted by up to 10 units either way around _enemyPos; y keeps the
        // enemy's height.
        Vector3 position = _enemyPos + new Vector3(UnityEngine.Random.Range(-range,range), 0, UnityEngine.Random.Range(-range, range));
        // Unlike the other strikes in these skills, this effect gets a position but no rotation.
        GameObject hongzhaEffect = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_hongzha_bomb).gameObject;
        hongzhaEffect.transform.position = position;
        _superEffectList[_superEffectLength] = hongzhaEffect;
        _superEffectLength++;
        yield return new WaitForSeconds(0.7f);

        for (int index = 0; index < _once.hitList.Length; index++) {
            TargetData hitData = _once.hitList[index];
            Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
            // Every strike hits every target, numbered bombIndex of 3.
            targetUnit.hit(hitData, bombIndex, bombNumber);

            // One AudioSource per target is added to this strike's effect and played at once, so
            // hits and sounds fall 1.5 + 1 + 0.7 = 3.2 s after the strike started.
            AudioSource soundHit = hongzhaEffect.AddComponent<AudioSource>();
            soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
            soundHit.playOnAwake = false;
            soundHit.Play();
        }
        BattleControl.GetInstance().shakeCamera();
        if (_callbackBomb != null) {
            _callbackBomb(bombIndex, position, _sceneDir);
        }
        // Bomb 2 starts 0.6 s after bomb 0 and hits at 0.6 + 3.2 = 3.8 s, later than the others,
        // so it alone restores the camera and ends the skill.
        if (bombIndex == bombNumber - 1) {
            yield return new WaitForSeconds(1.5f);
            _anim.SetInteger("Int", 0);
            _anim.enabled = false;
            _cameraBase.localPosition = Vector3.zero;
            _cameraBase.localRotation = Quaternion.identity;
            _scriptCamera.resetLookDown();
            _scriptRotate.enabled = true;
            // nextOnce is called with a 0.5 s argument before the 5 s wait, so the unit continues
            // while the bomb effects stay recorded until doEnd.
            _unit.nextOnce(0.5f);
            yield return new WaitForSeconds(5f);
            doEnd();
        }
    }

    private void doEnd()
    {
        clearSuperEffect();
        if (_callbackEnd != null) {
            _callbackEnd();
        }
        DestroyImmediate(this);
    }
}
