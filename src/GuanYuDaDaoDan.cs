/*
 * Plays a timed strike for one attack record. begin stores the unit, the attack data and two
 * optional callbacks, then starts doLogic. doLogic places a single explosion near the enemy
 * position and takes over the camera and animator. It then applies every hit at once and shakes
 * the camera twice. Finally it restores the camera, lets the unit continue, and after a long pause
 * clears the effects, calls the end callback and removes this component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuanYuDaDaoDan : SuperSkillBase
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

        // initSceneParam runs before the coroutine starts, so whatever it prepares is in place
        // when doLogic reads the inherited scene fields.
        initSceneParam(unit);
        StartCoroutine(doLogic());
    }


    IEnumerator doLogic()
    {

        yield return new WaitForSeconds(1.8f);

        // 爆炸点
        Vector3 position = _enemyPos;
        float range = 3;
        // Pushes the blast between 0 and 3 units along the scene direction from the enemy
        // position. The float overload of Random.Range includes both ends, so a roll of 0 leaves
        // the blast on the enemy point.
        position += _sceneDir.normalized * UnityEngine.Random.Range(0, range);

        // 红色爆炸
        GameObject hongzhaEffect = _fightEffectManager.getFitSkill((int)Battle.SkillEffectPool.Type.fitfire_dadaodan).gameObject;
        hongzhaEffect.transform.position = position;
        hongzhaEffect.transform.rotation = Quaternion.LookRotation(_sceneDir, Vector3.up);


        // Recording the effect lets clearSuperEffect in doEnd release it. The counter always
        // points at the next free slot.
        _superEffectList[_superEffectLength] = hongzhaEffect;
        _superEffectLength++;


        // The saved look target and the disabled rotate script are undone later by resetLookDown
        // and by enabling the script again. Keep these pairs together.
        _scriptCamera.saveLookAt();
        _scriptRotate.enabled = false;

        _cameraBase.position = _cameraBasePos;
        _cameraBase.rotation = Quaternion.LookRotation(_cameraBaseDir);

        _anim.enabled = true;
        if (_unit.isAttack)
        {
            _anim.SetInteger("Int", 2021);
        }
        else
        {
            _anim.SetInteger("Int", 2022);
        }


        // Hits land 3.3 s after begin, which is 1.8 s plus 1.5 s.
        yield return new WaitForSeconds(1.5f);


        for (int index = 0; index < _once.hitList.Length; ++index)
        {
            Battle.TargetData hitData = _once.hitList[index];

            Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
            targetUnit.hit(hitData, 0, 1);


            // A fresh AudioSource is added to the one explosion object for each target, so three
            // targets give three overlapping bangs.
            AudioSource soundHit = hongzhaEffect.AddComponent<AudioSource>();
            soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
            soundHit.playOnAwake = false;
            soundHit.Play();
        }
        BattleControl.GetInstance().shakeCamera();
        if (_callbackBomb != null)
        {
            // The index is 0 because there is only one blast.
            _callbackBomb(0, position, _sceneDir);
        }

        yield return new WaitForSeconds(0.2f);
        BattleControl.GetInstance().shakeCamera();

        yield return new WaitForSeconds(1.5f);

        _anim.SetInteger("Int", 0);
        _anim.enabled = false;
        _cameraBase.localPosition = Vector3.zero;
        _cameraBase.localRotation = Quaternion.identity;

        _scriptCamera.resetLookDown();
        _scriptRotate.enabled = true;


        // At 5.0 s the unit carries on, while this component stays alive for another 5 s so its
        // effects can play out before doEnd clears them at 10.0 s.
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
        // Destroying this component also stops its coroutines. That is why it comes last, after
        // the end callback.
        DestroyImmediate(this);
    }

}
