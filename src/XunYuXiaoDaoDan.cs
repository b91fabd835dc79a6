/*
 * Plays a super skill made of one large effect at the enemy position plus one missile per target.
 * begin starts doLogic. After 1.2 s, doLogic moves the camera to the skill view and starts an
 * animation by side. At 2.0 s it places the large effect, and from 2.8 s it puts a missile effect
 * on each target's skillHitPoint every 0.2 s, with a hit and a sound delayed by 0.6 s. After a
 * further 1.5 s it lifts the large effect away, restores the camera and lets the unit continue.
 * Five seconds later doEnd clears effects, fires the end callback and destroys this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Battle;
using DG.Tweening;

public class XunYuXiaoDaoDan : SuperSkillBase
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
        yield return new WaitForSeconds(1.2f);
        _scriptCamera.saveLookAt();
        _scriptRotate.enabled = false;
        _cameraBase.position = _cameraBasePos;
        _cameraBase.rotation = Quaternion.LookRotation(_cameraBaseDir);
        _anim.enabled = true;
        if (_unit.isAttack) {
            // This uses the same animation values, 1021 and 1022, as the XiaHouDunXiaoDaoDan
            // skill.
            _anim.SetInteger("Int", 1021);
        } else {
            _anim.SetInteger("Int", 1022);
        }
        yield return new WaitForSeconds(0.8f);

        // One large effect is placed at _enemyPos for the whole volley and recorded in
        // _superEffectList like the per-target effects.
        GameObject hongzhaEffect = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_hangmu_zhandouji).gameObject;
        hongzhaEffect.transform.position = _enemyPos;
        hongzhaEffect.transform.rotation = UnityEngine.Quaternion.LookRotation (_sceneDir, UnityEngine.Vector3.up);
        _superEffectList[_superEffectLength] = hongzhaEffect;
        _superEffectLength++;

        yield return new WaitForSeconds(0.8f);
        float hitDelay = 0.6f;
        for (int index = 0; index < _once.hitList.Length; index++) {
            TargetData hitData = _once.hitList[index];
            Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
            // Each target takes a single hit, part 0 of 1, delayed 0.6 s like its sound.
            targetUnit.hitDelay(hitData, 0, 1, hitDelay);
            GameObject effectBomb = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_hangmu_daodan).gameObject;
            effectBomb.transform.position = targetUnit.skillHitPoint.position;
            effectBomb.transform.rotation = UnityEngine.Quaternion.LookRotation(_sceneDir, UnityEngine.Vector3.up);
            _superEffectList[_superEffectLength] = effectBomb;
            _superEffectLength++;
            AudioSource soundHit = effectBomb.AddComponent<AudioSource>();
            soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
            soundHit.playOnAwake = false;
            soundHit.PlayDelayed(hitDelay);
            if (_callbackBomb != null) {
                // The callback gets the target's index in hitList and that target's hit point.
                _callbackBomb(index, targetUnit.skillHitPoint.position, _sceneDir);
            }

            yield return new WaitForSeconds(0.2f);
        }
        // This covers the last target's 0.6 s delayed hit, plus 0.9 s more before the reset.
        yield return new WaitForSeconds(0.9f + hitDelay);
        // The large effect is moved 1000 units straight up from the enemy rather than released,
        // and it stays in _superEffectList until doEnd.
        hongzhaEffect.transform.position = _enemyPos + new Vector3(0,1000,0);
        _anim.SetInteger("Int", 0);
        _anim.enabled = false;
        _cameraBase.localPosition = Vector3.zero;
        _cameraBase.localRotation = Quaternion.identity;
        _scriptCamera.resetLookDown();
        _scriptRotate.enabled = true;
        // nextOnce comes before the 5 s wait, so the unit continues while the effects stay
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
        DestroyImmediate(this);
    }
}
