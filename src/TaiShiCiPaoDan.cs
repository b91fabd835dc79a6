/*
 * Plays an eight-shell barrage. begin starts doLogic, which launches one doHongZha coroutine every
 * 0.1 s, so the eight strikes overlap in time. Strike 0 moves the camera to the skill view and
 * starts the animation. Each strike drops a shell effect at a random spot around the enemy, plays
 * its explosion, shakes the camera and fires the bomb callback, but only strikes 0 and 4 deal
 * hits. The last strike starts latest and so finishes last; it restores the camera, lets the unit
 * continue, and after 5 s doEnd clears effects, fires the end callback and destroys this
 * component.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Battle;
using DG.Tweening;

public class TaiShiCiPaoDan : SuperSkillBase
{
    public delegate void onBomb(int index, Vector3 position, Vector3 sceneDir);
    public delegate void onEnd();
    private onBomb _callbackBomb;
    private onEnd _callbackEnd;
    /// <summary>
    /// There are eight strikes, started 0.1 s apart by doLogic.
    /// </summary>
    private int bombNumber = 8;
    /// <summary>
    /// bombIndex % div == 0 selects bombs 0 and 4, which deal hits 0 / 4 = 0 and 4 / 4 = 1 out of 8
    /// / 4 = 2.
    /// </summary>
    private int div = 4;

    // Use this for initialization
    void Start()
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
        for (int index = 0; index < bombNumber; index++) {
            StartCoroutine(doHongZha(index));
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator doHongZha(int bombIndex)
    {
        yield return new WaitForSeconds(1.5f);
        // Only strike 0 sets up the camera and animation. It gets here 1.5 s after begin, before
        // any strike has placed an effect.
        if (bombIndex == 0) {
            _scriptCamera.saveLookAt();
            _scriptRotate.enabled = false;
            _cameraBase.position = _cameraBasePos;
            _cameraBase.rotation = Quaternion.LookRotation(_cameraBaseDir);
            _anim.enabled = true;
            if (_unit.isAttack) {
                // Animation value 4061 is used when the unit is attacking and 4062 otherwise.
                _anim.SetInteger("Int", 4061);
            } else {
                _anim.SetInteger("Int", 4062);
            }
        }
        yield return new WaitForSeconds(0.8f);
        Vector3 position = _enemyPos;
        float range = 10f;
        // x and z are each shifted by up to 10 units either way around _enemyPos; y keeps the
        // enemy's height.
        position += new Vector3(UnityEngine.Random.Range(-range, range), 0, UnityEngine.Random.Range(-range, range));
        GameObject hongzhaEffect = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_taishici_paodan).gameObject;
        hongzhaEffect.transform.position = position;
        hongzhaEffect.transform.rotation = UnityEngine.Quaternion.LookRotation (_sceneDir);
        _superEffectList[_superEffectLength] = hongzhaEffect;
        _superEffectLength++;

        yield return new WaitForSeconds(0.3f);
        if (bombIndex % div == 0) {
            for (int index = 0; index < _once.hitList.Length; index++) {
                TargetData hitData = _once.hitList[index];
                Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
                // The hit is applied without a delay, 1.5 + 0.8 + 0.3 = 2.6 s after this strike's
                // coroutine started.
                targetUnit.hit(hitData, bombIndex / div, bombNumber/div);
            }
        }

        AudioSource soundHit = hongzhaEffect.AddComponent<AudioSource>();
        soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
        soundHit.playOnAwake = false;
        soundHit.Play();
        // Every strike shakes the camera and fires the callback, including the six that deal no
        // hits.
        BattleControl.GetInstance().shakeCamera();
        if (_callbackBomb != null) {
            _callbackBomb(bombIndex, position, _sceneDir);
        }
        // Bomb 7 starts 0.7 s after bomb 0 and reaches this point at 0.7 + 2.6 = 3.3 s, later than
        // every other strike, so it alone restores the camera and ends the skill.
        if (bombIndex == bombNumber - 1) {
            yield return new WaitForSeconds(2f);
            _anim.SetInteger("Int", 0);
            _anim.enabled = false;
            _cameraBase.localPosition = Vector3.zero;
            _cameraBase.localRotation = Quaternion.identity;
            _scriptCamera.resetLookDown();
            _scriptRotate.enabled = true;
            _unit.nextOnce(0.2f);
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
