/*
 * Drops a series of bombing waves around the targets while a plane coroutine runs alongside.
 * doLogic starts one doHongZha coroutine per wave, 0.3 s apart. Every wave shares the inherited
 * effect list and counter, and the camera and animator. Only the first wave takes over the camera,
 * and only the last wave restores it and ends the skill. Each wave finds the centre of all
 * targets, shifts it along the scene direction by wave index, sets off three randomly spread
 * explosions and then hits every target once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZhaoYunZhaDan : SuperSkillBase
{
    public delegate void onBomb( int index ,Vector3 position, Vector3 sceneDir);
    public delegate void onEnd();

    private onBomb _callbackBomb;
    private onEnd _callbackEnd;

    /// <summary>
    /// This is the number of waves. It is also passed to hit as the total, and the wave with index
    /// bombNumber - 1 ends the skill.
    /// </summary>
    private int bombNumber = 4;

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

        StartCoroutine(doFlyPlane(PlaneFly.Type.h6k, 1));

        StartCoroutine(doLogic());
    }


    IEnumerator doLogic()
    {
        // The four waves start at 0, 0.3, 0.6 and 0.9 s. All of them run the same delays, so they
        // finish in the same order.
        for (int index = 0; index < bombNumber; ++index)
        {
            StartCoroutine(doHongZha(index));

            yield return new WaitForSeconds(0.3f);
        }

    }


    IEnumerator doHongZha(int bombIndex)
    {


        yield return new WaitForSeconds(1.5f);


        // Only the first wave takes over the camera, at 1.5 s after begin.
        if (bombIndex == 0)
        {
            _scriptCamera.saveLookAt();
            _scriptRotate.enabled = false;

            _cameraBase.position = _cameraBasePos;
            _cameraBase.rotation = Quaternion.LookRotation(_cameraBaseDir);

            _anim.enabled = true;
            if (_unit.isAttack)
            {
                _anim.SetInteger("Int", 1011);
            }
            else
            {
                _anim.SetInteger("Int", 1012);
            }
        }


        yield return new WaitForSeconds(1f);

        // 爆炸点
        Vector3 position = Vector3.zero;
        for (int index = 0; index < _once.hitList.Length; ++index)
        {
            Battle.TargetData hitData = _once.hitList[index];

            Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
            position += targetUnit.transform.position;

        }

        // This is the average world position of all targets. For example, targets at x = 0 and x =
        // 10 give a centre at x = 5.
        position /= _once.hitList.Length;


        float len = 10;
        // Wave indices 0 to 3 shift the centre by -20, -10, 0 and +10 units along the scene
        // direction, so the waves sweep past the targets.
        position += _sceneDir.normalized * (bombIndex - 2) * len;

        for (int i = 0; i < 3; i++)
        {
            float range = 5;
            // Each of the three explosions is spread up to 5 units either side, across the scene
            // direction.
            Vector3 bombPosition = position + _sceneDirCross.normalized * UnityEngine.Random.Range(-range, range);
            // 红色爆炸
            GameObject hongzhaEffect = _fightEffectManager.getFitSkill((int)Battle.SkillEffectPool.Type.fitfire_zhaoyun_zhadan).gameObject;
            hongzhaEffect.transform.position = bombPosition;

            _superEffectList[_superEffectLength] = hongzhaEffect;
            _superEffectLength++;

            AudioSource soundHit = hongzhaEffect.AddComponent<AudioSource>();
            soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
            soundHit.playOnAwake = false;
            // This sound delay matches the 0.7 s wait below, so the bangs coincide with the
            // damage.
            soundHit.PlayDelayed(0.7f);
        }

        yield return new WaitForSeconds(0.7f);


        // 爆炸伤害计算
        for (int index = 0; index < _once.hitList.Length; ++index)
        {
            Battle.TargetData hitData = _once.hitList[index];

            Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
            // Every target is hit once per wave, and hit receives the wave index and the total.
            targetUnit.hit(hitData, bombIndex, bombNumber);

        }

        BattleControl.GetInstance().shakeCamera();
        if (_callbackBomb != null)
        {
            // The callback gets the shifted centre of the wave, not the randomized explosion
            // points.
            _callbackBomb(bombIndex, position, _sceneDir);
        }

        // The last wave hits at 0.9 + 1.5 + 1 + 0.7 = 4.1 s. It restores the camera at 5.6 s and
        // calls doEnd at 10.6 s, after the earlier waves have finished.
        if (bombIndex == bombNumber - 1)
        {

            yield return new WaitForSeconds(1.5f);

            _anim.SetInteger("Int", 0);
            _anim.enabled = false;
            _cameraBase.localPosition = Vector3.zero;
            _cameraBase.localRotation = Quaternion.identity;

            _scriptCamera.resetLookDown();
            _scriptRotate.enabled = true;

            _unit.nextOnce(0.5f);

            yield return new WaitForSeconds(5);


            doEnd();
        }
    }

    void doEnd()
    {
        clearSuperEffect();
        if (_callbackEnd != null)
        {
            _callbackEnd();
        }
        DestroyImmediate(this);
    }
}
