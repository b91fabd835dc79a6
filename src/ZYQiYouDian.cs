/*
 * Plays a three-bomb strike laid in a line through the enemy. begin stores the unit, hit data and
 * callbacks, works out a start point behind and above the enemy, and saves the main camera pose.
 * It then starts a plane fly-by through doFlyPlane and starts doLogic. After 1 s, doLogic moves
 * the camera to the skill view and starts an animation by side. It drops three ground bombs 0.3 s
 * apart, each giving every target a delayed hit and sound. cameraState steps through 1, 2 and 0
 * along the way. Finally it restores the camera and lets the unit continue, and 5 s later doEnd
 * clears effects, fires the end callback and destroys this component.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Battle;
using DG.Tweening;

public class ZYQiYouDian : SuperSkillBase
{
    public delegate void onBomb(int index, Vector3 position, Vector3 sceneDir);
    public delegate void onEnd();
    private onBomb _callbackBomb;
    private onEnd _callbackEnd;
    /// <summary>
    /// Three bombs are laid 20 units apart along the scene direction.
    /// </summary>
    private int bombNumber = 3;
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
    private int cameraState;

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
        // The start point is 80 units back along the normalised scene direction and 80 units up.
        // For _enemyPos (0,0,0) and _sceneDir (0,0,2), the normalised direction is (0,0,1), so
        // _startPosition is (0,80,-80).
        _startPosition = _enemyPos - _sceneDir.normalized * 80f + new UnityEngine.Vector3(0, 80f, 0);
        _curPosition = _startPosition;
        _time = 0f;
        _index = 0;
        _isEnd = false;
        // The main camera's rotation and position are captured here, before doLogic moves the
        // camera base.
        _saveRotate = _mainCamera.transform.rotation;
        _savePosition = _mainCamera.transform.position;

        StartCoroutine(doFlyPlane(PlaneFly.Type.nihuo, 1.0f));
        StartCoroutine(doLogic());
    }

    /// <summary>
    /// doRotateCamera waits 2.5 s, saves the camera look-at, sets cameraState to 1 and switches it
    /// to 2 after 0.5 s more.
    /// </summary>
    IEnumerator doRotateCamera()
    {
        yield return new WaitForSeconds(2.5f);

        _scriptCamera.saveLookAt();
        cameraState = 1;
        yield return new WaitForSeconds(0.5f);
        cameraState = 2;
    }

    IEnumerator doLogic()
    {
        yield return new WaitForSeconds(1f);
        _scriptCamera.saveLookAt();
        _scriptRotate.enabled = false;

        // cameraState is 1 while the bombs are set up, 2 from the first bomb's hits onward, and 0
        // again once the camera is restored.
        cameraState = 1;
        _cameraBase.position = _cameraBasePos;

        _cameraBase.rotation = UnityEngine.Quaternion.LookRotation(_cameraBaseDir);
        _anim.enabled = true;
        if (_unit.isAttack) {
            // Animation value 3011 is used when the unit is attacking and 3012 otherwise.
            _anim.SetInteger("Int", 3011);
        } else {
            _anim.SetInteger("Int", 3012);
        }

        yield return new WaitForSeconds(0.5f);
        int bombIndex = 0;
        while (bombIndex < bombNumber) {
            // (bombIndex - 1) * 20 puts bombs 0, 1 and 2 at -20, 0 and +20 units along the
            // normalised scene direction, centred on the enemy; doQiYouDanBomb then drops them to
            // y = 0.
            Vector3 bombPosition = _enemyPos + _sceneDir.normalized * (bombIndex - 1) * 20f;
            GameObject effectBomb = doQiYouDanBomb(bombIndex, bombPosition, _sceneDir);
            // This 0.3 s is the only wait per bomb, so bombs land 0.3 s apart and each bomb's hits
            // follow its effect by 0.3 s plus hitDelay.
            yield return new WaitForSeconds(0.3f);
            cameraState = 2;
            float hitDelay = 0.3f;
            for (int index = 0; index < _once.hitList.Length; index++) {
                TargetData hitData = _once.hitList[index];
                Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
                // Each bomb hits every target, as part bombIndex of 3, after hitDelay.
                targetUnit.hitDelay(hitData, bombIndex, bombNumber, hitDelay);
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
        yield return new WaitForSeconds(1.2f);
        cameraState = 0;
        _anim.SetInteger("Int", 0);
        _anim.enabled = false;
        _cameraBase.localPosition = Vector3.zero;
        _cameraBase.localRotation = Quaternion.identity;
        _scriptCamera.resetLookDown();
        _scriptRotate.enabled = true;
        // nextOnce comes before the 5 s wait, so the unit continues while the bomb effects stay
        // recorded until doEnd.
        _unit.nextOnce(0.2f);
        yield return new WaitForSeconds(5f);
        doEnd();

        yield return null;
    }

    GameObject doQiYouDanBomb(int bombIndex, Vector3 bombPosition, Vector3 sceneDir)
    {
        Vector3 position = bombPosition;
        // The bomb sits on the ground plane because y is forced to 0, whatever height the line
        // position had.
        position.y = 0;
        GameObject effectBomb = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_qiyoudan).gameObject;
        effectBomb.transform.position = position;
        effectBomb.transform.rotation = UnityEngine.Quaternion.LookRotation(sceneDir, UnityEngine.Vector3.up);
        _superEffectList[_superEffectLength] = effectBomb;
        _superEffectLength++;
        return effectBomb;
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
