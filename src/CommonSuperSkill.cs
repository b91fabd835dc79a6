/*
 * Plays a scripted skill sequence for one unit. After a wait it takes over the battle camera and
 * sets the unit's animator state according to whether the unit is attacking. It then strikes each
 * target in the once data in turn: each strike schedules delayed damage, places a pooled explosion
 * effect with a delayed sound and reports the strike through the bomb callback. Afterwards the
 * camera is handed back and the unit's next action is queued. Five seconds later the effects are
 * cleared, the end callback runs and the component removes itself.
 */
using UnityEngine;
using System.Collections;
using Race;
using Battle;
public class CommonSuperSkill : SuperSkillBase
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

    /// <summary>
    /// Stores the unit, the hit data and the callbacks for the coroutine to read later; either
    /// callback may be null. initSceneParam is called before the coroutine starts, so doLogic runs
    /// after it.
    /// </summary>
    public void begin(Unit unit, OnceData once, onBomb callbackBomb, onEnd callbackEnd)
    {
        _unit = unit;
        _once = once;
        _callbackBomb = callbackBomb;
        _callbackEnd = callbackEnd;

        initSceneParam(unit);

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
            _anim.SetInteger("Int", 4021);
        }
        else
        {
            _anim.SetInteger("Int", 4022);
        }

        yield return new WaitForSeconds(1.0f);

        float hitDelay = 0.6f;
        // Strikes are 0.2 s apart. With three targets they start 0, 0.2 and 0.4 s into this loop
        // and, with the 0.6 s hit delay, land at 0.6, 0.8 and 1.0 s. An empty hitList goes
        // straight to the wait below.
        for (int index = 0; index < _once.hitList.Length; index++)
        {
            TargetData hitData = _once.hitList[index];
            Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
            targetUnit.hitDelay(hitData, 0, 1, hitDelay);
            GameObject effectBomb = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_normal_daodan).gameObject;
            effectBomb.transform.position = targetUnit._transform.position;
            effectBomb.transform.rotation = Quaternion.LookRotation(_sceneDir, Vector3.up);
            // Kept in the shared effect list so that the clearSuperEffect call in doEnd covers it.
            _superEffectList[_superEffectLength] = effectBomb;
            _superEffectLength++;

            // 撞击音效
            AudioSource soundHit = effectBomb.AddComponent<AudioSource>();
            soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
            soundHit.playOnAwake = false;
            // Uses the same 0.6 s as the hitDelay call above.
            soundHit.PlayDelayed(hitDelay);
            if (_callbackBomb != null)
            {
                _callbackBomb(index, targetUnit._transform.position, _sceneDir);
            }

            yield return new WaitForSeconds(0.2f);
        }

        // The loop ends 0.2 s after the last strike starts, so these two waits outlast the last
        // delayed hit before the camera is restored.
        yield return new WaitForSeconds(hitDelay);

        yield return new WaitForSeconds(0.6f);
        _anim.SetInteger("Int", 0);
        _anim.enabled = false;
        _cameraBase.localPosition = Vector3.zero;
        _cameraBase.localRotation = Quaternion.identity;
        _scriptCamera.resetLookDown();
        _scriptRotate.enabled = true;

        // The next action is queued as soon as the camera is restored, while this component stays
        // alive five more seconds before doEnd.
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
        // Destroys only this component, not its GameObject.
        DestroyImmediate(this);
    }
}
