/*
 * Plays a single-bomb super skill. begin stores the unit, the hit data and two callbacks, then
 * starts a plane fly-by through doFlyPlane and starts doLogic. After 1.5 s, doLogic moves the
 * camera base to the preset skill view and picks an animation by side. It then drops one bomb
 * effect at the enemy position and, 0.9 s later, gives every target in _once.hitList a delayed hit
 * with its own explosion sound. It shakes the camera, restores the camera rig, and lets the unit
 * continue. Five seconds later doEnd clears the recorded effects, fires the end callback and
 * destroys this component.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Battle;
using DG.Tweening;

public class CCDaZhaDan : SuperSkillBase
{
    public delegate void onBomb(int index, Vector3 position, Vector3 sceneDir);
    public delegate void onEnd();
    private onBomb _callbackBomb;
    private onEnd _callbackEnd;
    /// <summary>
    /// bombNumber is 1, so the loop in doLogic runs once and every hit is passed as part 0 of 1.
    /// </summary>
    private int bombNumber = 1;
    private float _rotateSpeed = 1f;
    private float _moveSpeed = 18f;
    private float _cameraSpeed = 3f;

    private Vector3 _startPosition;
    private Vector3 _curPosition;
    private float _time;
    private int _index;
    private bool _isEnd;

    private Quaternion _saveRotate;
    private Vector3 _savePosition;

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
        // This runs before either coroutine starts, because both use scene fields such as
        // _enemyPos, _sceneDir and _cameraBasePos.
        initSceneParam(unit);
        _time = 0f;
        _index = 0;
        _isEnd = false;
        _saveRotate = _mainCamera.transform.rotation;
        _savePosition = _mainCamera.transform.position;

        StartCoroutine(doFlyPlane(PlaneFly.Type.b2, 1.0f));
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
        // Animation value 1011 is used when the unit is attacking and 1012 otherwise.
        if (_unit.isAttack) {
            _anim.SetInteger("Int", 1011);
        } else {
            _anim.SetInteger("Int", 1012);
        }

        int bombIndex = 0;
        while (bombIndex < bombNumber) {
            Vector3 bombPosition = _enemyPos;
            GameObject effectBomb = doQiYouDanBomb(bombIndex, bombPosition, _sceneDir);

            yield return new WaitForSeconds(0.9f);
            float hitDelay = 0.1f;
            for (int index = 0; index < _once.hitList.Length; index++) {
                TargetData hitData = _once.hitList[index];
                Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
                targetUnit.hitDelay(hitData, bombIndex, bombNumber, hitDelay);
                // One AudioSource is added to the same bomb effect per target, so three targets
                // stack three explosion sounds, each delayed by the same 0.1 s as its hit.
                AudioSource soundHit = effectBomb.AddComponent<AudioSource>();
                soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
                soundHit.playOnAwake = false;
                soundHit.PlayDelayed(hitDelay);
            }
            if (_callbackBomb != null) {
                _callbackBomb(bombIndex, bombPosition, _sceneDir);
            }

            bombIndex++;
        }
        // Measured from begin, the camera shake comes at 1.5 + 0.9 + 0.2 = 2.6 s, and the camera
        // is restored 2.4 s later, at 5.0 s.
        yield return new WaitForSeconds(0.2f);

        BattleControl.GetInstance().shakeCamera();

        yield return new WaitForSeconds(2.4f);
        _anim.SetInteger("Int", 0);
        _anim.enabled = false;
        _cameraBase.localPosition = Vector3.zero;
        _cameraBase.localRotation = Quaternion.identity;
        _scriptCamera.resetLookDown();
        _scriptRotate.enabled = true;
        // nextOnce is called before the final 5 s wait, so the unit moves on while the bomb effect
        // is still recorded in _superEffectList, and doEnd handles it only afterwards.
        _unit.nextOnce(0.2f);
        yield return new WaitForSeconds(5f);
        doEnd();

        yield return null;
    }

    GameObject doQiYouDanBomb(int bombIndex, Vector3 bombPosition, Vector3 sceneDir)
    {
        // The bomb sits on the ground plane because y is forced to 0 whatever height _enemyPos
        // has, and the effect faces along sceneDir.
        Vector3 position = bombPosition;
        position.y = 0;
        GameObject effectBomb = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_cc_dadaodan).gameObject;
        effectBomb.transform.position = position;
        effectBomb.transform.rotation = UnityEngine.Quaternion.LookRotation(sceneDir, UnityEngine.Vector3.up);
        // Each effect goes into the next free slot of _superEffectList, and _superEffectLength
        // counts the slots used, so doEnd's clearSuperEffect call comes after every spawn.
        _superEffectList[_superEffectLength] = effectBomb;
        _superEffectLength++;
        return effectBomb;
    }

    IEnumerator doFlyEffect(PlaneFly.Type type)
    {
        yield return new WaitForSeconds(0.5f);
        _planeScript.playFlySound();
        yield return new WaitForSeconds(0.8f);
        if (_unit.isAttack) {
            // Cross(_sceneDir, up) is horizontal and at right angles to the scene direction. For
            // _sceneDir (0,0,1) it is (-1,0,0), so an attacking unit passes (1,0,0) and a
            // defending unit passes (-1,0,0).
            Vector3 vDirection = Vector3.Cross(_sceneDir, Vector3.up);
            _planeScript.start(_enemyPos, _sceneDir, -vDirection, 200f, type);
        } else {
            Vector3 vDirection = Vector3.Cross(_sceneDir, Vector3.up);
            _planeScript.start(_enemyPos, _sceneDir, vDirection, 200f, type);
        }

        yield return null;
    }

    private void doEnd()
    {
        clearSuperEffect();
        if (_callbackEnd != null) {
            _callbackEnd();
        }
        // _callbackEnd fires first; DestroyImmediate then removes only this component, not its
        // GameObject, and its coroutines stop with it.
        DestroyImmediate(this);
    }
}
