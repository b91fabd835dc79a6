/*
 * Scatters a burst of explosions around the enemy position and then deals all damage in one go.
 * begin stores the unit, the attack data and the optional callbacks, then starts doLogic. doLogic
 * places five explosions 0.3 s apart, each with its sound delayed. It takes over the camera and
 * animator after the first one, hits every target once, shakes the camera twice and restores the
 * camera. 5 s after that it clears effects, calls the end callback and destroys this component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZhuGeLiangDaDaoDan : SuperSkillBase
{
    public delegate void onBomb( int index ,Vector3 position, Vector3 sceneDir);
    public delegate void onEnd();

    private onBomb _callbackBomb;
    private onEnd _callbackEnd;

    /// <summary>
    /// This is the number of explosions placed before the single damage pass.
    /// </summary>
    private int bombNumber = 5;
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

        yield return new WaitForSeconds(1.8f);


        // Each point lies 0 to 15 units back along the scene direction from the enemy position,
        // and up to 15 units to either side across it.
        float range = 15;
        // Explosions are placed at 1.8, 2.1, 2.4, 2.7 and 3.0 s, and the loop ends at 3.3 s.
        for (int index = 0; index < bombNumber; ++index)
        {
            // 爆炸点
            Vector3 position = _enemyPos + _sceneDir.normalized * UnityEngine.Random.Range(-range, 0) + _sceneDirCross.normalized * UnityEngine.Random.Range(-range, range);
            // 红色爆炸
            GameObject hongzhaEffect = _fightEffectManager.getFitSkill((int)Battle.SkillEffectPool.Type.fitfire_zhugeliang_dadaodan).gameObject;
            hongzhaEffect.transform.position = position;
            hongzhaEffect.transform.rotation = Quaternion.LookRotation(_sceneDir, Vector3.up);


            _superEffectList[_superEffectLength] = hongzhaEffect;
            _superEffectLength++;


            float hitDelay = 0.9f;

            AudioSource soundHit = hongzhaEffect.AddComponent<AudioSource>();
            soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
            soundHit.playOnAwake = false;
            // The last explosion, placed at 3.0 s, sounds at 3.9 s, the moment damage is applied
            // below.
            soundHit.PlayDelayed(hitDelay);
            if (_callbackBomb != null)
            {
                // The callback fires as each explosion is placed, with its index and random
                // position.
                _callbackBomb(index, position, _sceneDir);
            }

            yield return new WaitForSeconds(0.3f);

            // The camera and animator are taken over only once, after the first 0.3 s wait, which
            // is 2.1 s after begin.
            if (index == 0)
            {
                _scriptCamera.saveLookAt();
                _scriptRotate.enabled = false;

                _cameraBase.position = _cameraBasePos;
                _cameraBase.rotation = Quaternion.LookRotation(_cameraBaseDir);

                _anim.enabled = true;


                if (_unit.isAttack)
                {
                    _anim.SetInteger("Int", 2011);
                }
                else
                {
                    _anim.SetInteger("Int", 2012);
                }

            }
        }

        // At 3.3 + 0.6 = 3.9 s every target is hit once, with index 0 of 1.
        yield return new WaitForSeconds(0.6f);
        // 爆炸伤害计算
        for (int index = 0; index < _once.hitList.Length; ++index)
        {
            Battle.TargetData hitData = _once.hitList[index];

            Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
            targetUnit.hit(hitData, 0, 1);

        }
        BattleControl.GetInstance().shakeCamera();

        // The second shake comes 0.2 s after the first.
        yield return new WaitForSeconds(0.2f);
        BattleControl.GetInstance().shakeCamera();

        yield return new WaitForSeconds(1.5f);

        _anim.SetInteger("Int", 0);
        _anim.enabled = false;
        _cameraBase.localPosition = Vector3.zero;
        _cameraBase.localRotation = Quaternion.identity;
        _scriptCamera.resetLookDown();
        _scriptRotate.enabled = true;

           // The unit moves on at 5.6 s. doEnd follows at 10.6 s, so the effects have time to
           // finish.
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
        // Destroying the component is the final step and ends its coroutines.
        DestroyImmediate(this);
    }
}
