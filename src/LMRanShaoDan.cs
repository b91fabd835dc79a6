/*
 * Drops a volley of bomb effects at random points around the enemy position, each bomb run by its
 * own coroutine. doLogic starts bombNumber of these coroutines 0.3 s apart. The first bomb takes
 * over the camera and sets the animator state according to whether the unit is attacking. The last
 * bomb hands the camera back, queues the unit's next action and, five seconds later, ends the
 * skill. Each bomb damages all targets for its share of the total, plays an explosion, shakes the
 * camera and reports its position through the bomb callback.
 */
using UnityEngine;
using System.Collections;
using Race;
using Battle;
public class LMRanShaoDan : SuperSkillBase
{
    public delegate void onBomb(int index, Vector3 position, Vector3 sceneDir);
    public delegate void onEnd();

    private onBomb _callbackBomb;
    private onEnd _callbackEnd;

    /// <summary>
    /// Number of bombs, and of damage parts per target. Cleanup waits for index bombNumber - 1, so
    /// with zero no bomb runs and doEnd is never reached.
    /// </summary>
    private int bombNumber = 5;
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

    private IEnumerator doLogic()
    {
        // Each bomb waits the same 2.7 s before striking, so bomb k lands at 0.3k + 2.7 s: 2.7 s
        // for the first and 3.9 s for the fifth.
        for (int index = 0; index < bombNumber; index++)
        {
            StartCoroutine(doHongZha(index));
            yield return new WaitForSeconds(0.3f);
        }
    }

    private IEnumerator doHongZha(int bombIndex)
    {
        yield return new WaitForSeconds(1.5f);

        // Only the first bomb sets up the camera and animation, and they stay that way while the
        // later bombs fall.
        if (bombIndex == 0)
        {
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
        }

        yield return new WaitForSeconds(0.5f);
        Vector3 position = _enemyPos;
        float range = 10f;
        // Adds an offset drawn from -10 to 10 on X and on Z while keeping the height, so each bomb
        // lands in a 20 by 20 square centred on the enemy position.
        position += new Vector3(Random.Range(-range, range), 0f, Random.Range(-range, range));
        GameObject hongzhaEffect = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_lm_ranshaodan).gameObject;
        hongzhaEffect.transform.position = position;
        hongzhaEffect.transform.rotation = Quaternion.LookRotation(_sceneDir);

        _superEffectList[_superEffectLength] = hongzhaEffect;
        _superEffectLength++;

        yield return new WaitForSeconds(0.7f);

        // Each target also adds a new AudioSource to the same effect, so three targets start three
        // overlapping explosions.
        for (int index = 0; index < _once.hitList.Length; index++)
        {
            TargetData hitData = _once.hitList[index];
            Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
            // bombIndex and bombNumber tell hit which of the 5 parts of the damage this is.
            targetUnit.hit(hitData, bombIndex, bombNumber);
            // 撞击音效
            AudioSource soundHit = hongzhaEffect.AddComponent<AudioSource>();
            soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
            soundHit.playOnAwake = false;
            soundHit.Play();
        }

        // 整个相机的震动
        BattleControl.GetInstance().shakeCamera();
        if (_callbackBomb != null)
        {
            _callbackBomb(bombIndex, position, _sceneDir);
        }

        // Cleanup is tied to the last bomb started. Every bomb waits equally long, so it is also
        // the last to strike, and the camera is restored only after every bomb has landed.
        if (bombIndex == (bombNumber - 1))
        {
            yield return new WaitForSeconds(1f);
            _anim.SetInteger("Int", 0);
            _anim.enabled = false;
            _cameraBase.localPosition = Vector3.zero;
            _cameraBase.localRotation = Quaternion.identity;
            _scriptCamera.resetLookDown();
            _scriptRotate.enabled = true;

            _unit.nextOnce(0.5f);

            yield return new WaitForSeconds(5.0f);
            doEnd();
        }
    }

    // 结束
    private void doEnd()
    {
        clearSuperEffect();
        if (_callbackEnd != null)
        {
            _callbackEnd();
        }
        DestroyImmediate(this);
    }

    // 执行飞机飞过的动画
    private IEnumerator doFlyEffect(PlaneFly.Type type)
    {
        // 几秒飞机飞过
        yield return new WaitForSeconds(1.0f);

        // 发出飞机飞过的音效
        _planeScript.playFlySound();

        yield return new WaitForSeconds(0.8f);

        if (_unit.isAttack)
        {
            Vector3 vDirection = Vector3.Cross(_sceneDir, Vector3.up);
            _planeScript.start(_enemyPos, _sceneDir, -vDirection, 150f, type);
        }
        else
        {
            Vector3 vDirection = Vector3.Cross(_sceneDir, Vector3.up);
            _planeScript.start(_enemyPos, _sceneDir, vDirection, 150f, type);
        }

        yield return null;
    }
}
