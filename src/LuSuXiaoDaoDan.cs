/*
 * Plays a scripted strike for one unit. A plane fly-over coroutine runs alongside the main
 * sequence. After 1.5 s the main sequence takes over the camera and sets the animator state
 * according to whether the unit is attacking. Each target in the once data then gets delayed
 * damage, a pooled explosion with a delayed sound at its skill hit point, and a bomb callback,
 * with the targets 0.2 s apart. Finally the camera is restored and the next action queued; five
 * seconds later the effects are cleared, the end callback runs and the component destroys itself.
 */
using UnityEngine;
using System.Collections;
using Race;
using Battle;
public class LuSuXiaoDaoDan : SuperSkillBase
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

        // Both coroutines start in the same frame and then run side by side, so the fly-over
        // timing does not depend on doLogic's waits.
        initSceneParam(unit);

        // 开始飞机飞过的动画效果
        StartCoroutine(doFlyPlane(PlaneFly.Type.su30, 1.0f));

        StartCoroutine(doLogic());
    }

    private IEnumerator doLogic()
    {
        yield return new WaitForSeconds(1.5f);

        _scriptCamera.saveLookAt();
        _scriptRotate.enabled = false;
        _cameraBase.position = _cameraBasePos;
        _cameraBase.rotation = Quaternion.LookRotation(_cameraBaseDir);

        _anim.enabled = true;
        if (_unit.isAttack)
        {
            _anim.SetInteger("Int", 1021);
        }
        else
        {
            _anim.SetInteger("Int", 1022);
        }

        yield return new WaitForSeconds(0.9f);

        float hitDelay = 0.6f;
        // With two targets, effects spawn 0 and 0.2 s into the loop, and damage and sound follow
        // at 0.6 and 0.8 s. The loop ends at 0.4 s, and the two waits below add 1.2 s.
        for (int index = 0; index < _once.hitList.Length; index++)
        {
            TargetData hitData = _once.hitList[index];
            Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
            targetUnit.hitDelay(hitData, 0, 1,hitDelay);
            GameObject effectBomb = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_lusu_xiaodaodan).gameObject;
            // The effect and the reported position use the target's skillHitPoint rather than its
            // root transform.
            effectBomb.transform.position = targetUnit.skillHitPoint.position;
            effectBomb.transform.rotation = Quaternion.LookRotation(_sceneDir, Vector3.up);
            _superEffectList[_superEffectLength] = effectBomb;
            _superEffectLength++;

            // 撞击音效
            AudioSource soundHit = effectBomb.AddComponent<AudioSource>();
            soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
            soundHit.playOnAwake = false;
            soundHit.PlayDelayed(hitDelay);
            if (_callbackBomb != null)
            {
                _callbackBomb(index, targetUnit.skillHitPoint.position, _sceneDir);
            }

            yield return new WaitForSeconds(0.2f);
        }

        // These waits outlast the last delayed hit, so the camera is restored only after all
        // damage has landed.
        yield return new WaitForSeconds(hitDelay);

        yield return new WaitForSeconds(0.6f);
        _anim.SetInteger("Int", 0);
        _anim.enabled = false;
        _cameraBase.localPosition = Vector3.zero;
        _cameraBase.localRotation = Quaternion.identity;
        _scriptCamera.resetLookDown();
        _scriptRotate.enabled = true;

        _unit.nextOnce(0.1f);

        yield return new WaitForSeconds(5.0f);
        doEnd();
    }

    private void doEnd()
    {
        clearSuperEffect();
        if (_callbackEnd != null)
        {
            _callbackEnd();
        }
        // Only this component is removed; the effects have already been cleared and the end
        // callback has run.
        DestroyImmediate(this);
    }
}
