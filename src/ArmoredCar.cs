/*
 * Runs an armored car unit's firing turn in battle against the shared hit list in _once. onLoad
 * finds the model's transforms and attaches audio sources. onFire then picks one of two paths. If
 * the first entry is an opposing unit, onUpdate turns RotationPoint toward each opposing target in
 * order and, once it is aimed and cooled down, fires a burst whose LineMove callbacks apply the
 * damage. Otherwise a launch effect plays and, half a second later, every entry is hit directly.
 * Both paths end the turn with onFireEnd and nextOnceWithDelay, and every effect spawned is
 * recorded in the inherited _fireEffectList, which onFire clears first.
 */
using UnityEngine;
using System.Collections;
using Battle;
using Race;

public class ArmoredCar : Unit
{
    /// <summary>
    /// Muzzle used for bullets and muzzle flashes; falls back to the unit's own _transform when the
    /// model has no Root/dipan/RotationPoint/FirePoint.
    /// </summary>
    private Transform firePoint;
    /// <summary>
    /// Turret pivot turned toward targets in onUpdate; falls back to rootPoint when the model lacks
    /// it.
    /// </summary>
    private Transform RotationPoint;

    /// <summary>
    /// Looping gun sound, started on a target's first bullet and stopped by doFire2 or by the final
    /// bullet of the turn.
    /// </summary>
    private AudioSource soundFire;
    private AudioSource soundCure;

    /// <summary>
    /// Target currently being aimed at; while null, onUpdate does nothing.
    /// </summary>
    private Transform _currentTarget;
    /// <summary>
    /// Always one past the hitList index of _currentTarget, because nextTarget2 increments it after
    /// choosing.
    /// </summary>
    private int _targetIndex;
    /// <summary>
    /// Counts down only while aiming, so a new target cannot be fired on until _cooldown seconds
    /// after the previous burst began.
    /// </summary>
    private float _cooltime;
    private bool _isReadyFire;

    private float _moveSpeedFire = 1f;
    private float _turnSpeedPao = 6f;
    private float _cooldown = 0.3f;

    /// <summary>
    /// Bullets per target; only the last of them applies damage in bomeFinish2.
    /// </summary>
    private int bulletNumber = 3;

	
	/// <summary>
	/// Must run before any firing method, since they read firePoint, RotationPoint and the audio
	/// sources created here.
	/// </summary>
	public override void onLoad()
    {
        this.anim = this.unitModel.gameObject.GetComponent<Animation>();
        this.rootPoint = this.unitModel.transform.Find("Root");
        this.hitPoint = this.unitModel.transform.Find("Root/HitPoint");
        this.RotationPoint = this.unitModel.transform.Find("Root/dipan/RotationPoint");
        if (this.RotationPoint == null)
        {
            this.RotationPoint = this.rootPoint;
        }
        this.firePoint = this.unitModel.transform.Find("Root/dipan/RotationPoint/FirePoint");
        this.BloodPoint = this.unitModel.transform.Find("Root/BloodPoint");

        if (this.rootPoint != null)
        {
            this.soundTankMove = this.rootPoint.gameObject.AddComponent<AudioSource>();
            this.soundTankMove.clip = AudioClipManager.getInstance().soundTankMove;
            this.soundTankMove.loop = true;
            this.soundTankMove.playOnAwake = false;
            this.soundTankMove.volume = 0.2f;
        }

        if (this.firePoint != null)
        {
            this.soundFire = this.firePoint.gameObject.AddComponent<AudioSource>();
            this.soundFire.clip = AudioClipManager.getInstance().soundJiQiang;
            this.soundFire.loop = true;
            this.soundFire.playOnAwake = false;
        }

        // Shares the root GameObject with soundTankMove but is one-shot; fireEffect plays it on
        // the direct-hit path.
        if (this.rootPoint != null)
        {
            this.soundCure = this.rootPoint.gameObject.AddComponent<AudioSource>();
            this.soundCure.clip = AudioClipManager.getInstance().soundCure;
            this.soundCure.playOnAwake = false;
        }

        // The fallbacks come after the audio setup, so a missing FirePoint leaves soundFire null
        // rather than attaching it to the unit root.
        if (this.hitPoint == null)
        {
            this.hitPoint = this._transform;
        }

        if (this.firePoint == null)
        {
            this.firePoint = this._transform;
        }

        if (this.BloodPoint == null)
        {
            this.BloodPoint = this._transform;
        }
	}

    protected override void onUpdate()
    {
        if (this.state == UnitState.fire && _currentTarget != null)
        {
            Vector3 direction = (_currentTarget.position - this.RotationPoint.position);
            // Adds a 90 degree yaw on top of the plain look rotation, so the pivot is aimed with
            // that offset.
            Quaternion quaternionAll = Quaternion.LookRotation(direction, Vector3.up) * Quaternion.Euler(new Vector3(0f, 90f, 0f));
            float angleAll = Quaternion.Angle(quaternionAll, this.RotationPoint.rotation);
            // Keeps turning while more than 1 degree off or still cooling. With _turnSpeedPao 6 at
            // 60 fps, each frame closes about 10% of the remaining angle.
            if (angleAll > 1f || this._cooltime > 0)
            {
                this._cooltime -= Time.deltaTime;
                this.RotationPoint.rotation = Quaternion.Lerp(this.RotationPoint.rotation, quaternionAll, Time.deltaTime * _turnSpeedPao);

            }
            else
            {
                this._isReadyFire = false;
                // Subtracts one because nextTarget2 already advanced past the aimed target; the
                // first target at index 0 leaves _targetIndex at 1 and fires doFire2(0).
                this.doFire2(this._targetIndex - 1);

                this._cooltime = this._cooldown;

                // Goes to stand while bullets may still be in flight; the turn itself ends only in
                // bomeFinish2.
                if (!this.nextTarget2())
                {
                    this.state = Unit.UnitState.stand;
                }
            }
        }
      
    }

    protected override void onMove()
    {
        this.anim.Play(Unit.anim_run);
    }

    /// <summary>
    /// With no opposing first entry, nextTarget2 returns false and the direct-hit path runs instead
    /// of aiming.
    /// </summary>
    protected override void onFire()
    {
        this.clearFireEffect();
        this._targetIndex = 0;
        if (this.nextTarget2())
        {
            this._isReadyFire = true;
        }
        else
        {
            this.doFire();
        }
    }

    protected override void onHit()
    {

    }
    protected override void onDeath(Unit.UnitState state)
    {
        this.deadEffect();
    }
    protected override void onEnter()
    {

    }

    protected override void onRevive()
    {
        if (this.effectDead != null)
        {
            Destroy(this.effectDead);
        }
    }

    private void doFire()
    {
        this.fireEffect();

        StartCoroutine(this.doNextFire());
    }

    /// <summary>
    /// Waits 0.5 s after the launch effect, then applies every entry in list order within a single
    /// frame.
    /// </summary>
    private IEnumerator doNextFire()
    {
        yield return new WaitForSeconds(0.5f);

        int index = 0;
        while (index < this._once.hitList.Length)
        {
            this.dealHealth(index);
            index++;
        }
    }

    /// <summary>
    /// Reaching the last index sets stand, calls onFireEnd and schedules the next step after 1 s.
    /// </summary>
    private void dealHealth(int index)
    {
        TargetData targetData = this._once.hitList[index];
        Unit targetUnit = BattleControl.GetInstance().getUnitById(targetData.targetId);
        targetUnit.hit(targetData, 0, 1);

        this.hitEffect(targetUnit);

        if (index == this._once.hitList.Length - 1)
        {
            this.state = Unit.UnitState.stand;
            this.onFireEnd();
            StartCoroutine(this.nextOnceWithDelay(1f));
        }
    }

    /// <summary>
    /// Placed at the unit body rather than the muzzle, and plays soundCure rather than soundFire.
    /// </summary>
    private void fireEffect()
    {
        GameObject effect = this._fightEffectManager.getBattleEffect(SkillEffectPool.Type.fire_tank).gameObject;
        effect.transform.position = this._transform.position;
        effect.transform.rotation = this._transform.rotation;
        this._fireEffectList[this._fireEffectLength] = effect;
        this._fireEffectLength++;

        //发射声音
        if (soundCure)
        {
            this.soundCure.Play();
        }
    }


    /// <summary>
    /// Applies the hit for the projectile's _index and schedules the next step after the last
    /// index; unlike bomeFinish2 it does not call onFireEnd or change state.
    /// </summary>
    private void bomeFinish(LineMove script)
    {
        Unit targetUnit = script._targetUnit;
        TargetData targetData = this._once.hitList[script._index];
        targetUnit.hit(targetData, 0, 1);

        this.hitEffect(targetUnit);

        if (script._index == this._once.hitList.Length - 1)
        {       
            StartCoroutine(this.nextOnceWithDelay(1f));
        }
    }

    /// <summary>
    /// Same-side targets get the cure effect and opposing targets the ground hit effect.
    /// </summary>
    private void hitEffect(Unit targetUnit)
    {
        GameObject effect = null;
        if (targetUnit.isAttack == this.isAttack)
        {
            effect = this._fightEffectManager.getBattleEffect(SkillEffectPool.Type.hit_cure).gameObject;
        }
        else
        {
            effect = this._fightEffectManager.getBattleEffect(SkillEffectPool.Type.hit_ground).gameObject;
        }
        effect.transform.position = targetUnit._transform.position;
        effect.transform.rotation = targetUnit._transform.rotation;
        this._fireEffectList[this._fireEffectLength] = effect;
        this._fireEffectLength++;
    }

    /// <summary>
    /// Replaces any earlier death effect. Random.Range(0, 100) yields 0 to 99, so with explosionPer
    /// 30 the rolls 0 to 29 choose the explosion. A unit already in the nothing state always gets
    /// the explosion, with a random 0 to 359 degree yaw.
    /// </summary>
    private void deadEffect()
    {
        if (this.effectDead != null)
        {
            Destroy(this.effectDead);
            this.effectDead = null;
        }

        GameObject prefab = null;
        int power = Random.Range(0, 100);
        if (power < explosionPer || this.state == Unit.UnitState.nothing)
        {
            this.state = Unit.UnitState.nothing;
            prefab = Singleton<PrefabPool>.Instance.GetPrefab("Effect/Battle/Die/Die_Tank_02");
        }
        else
        {
            prefab = Singleton<PrefabPool>.Instance.GetPrefab("Effect/Battle/Die/Die_MFV_01");
        }
        this.effectDead = NGUITools.AddChild(this._tankLayer, prefab);
        this.effectDead.transform.position = this._transform.position;
        this.effectDead.transform.rotation = this._transform.rotation;

        if (this.state == Unit.UnitState.nothing)
        {
            this.effectDead.transform.rotation = this._transform.rotation * Quaternion.Euler(new Vector3(0f, Random.Range(0, 360), 0f));
        }

        AudioSource soundDead = this.effectDead.AddComponent<AudioSource>();
        soundDead.clip = AudioClipManager.getInstance().soundDead;
        soundDead.playOnAwake = false;
        soundDead.Play();
    }

    /// <summary>
    /// Clears _currentTarget first, so a false result leaves onUpdate idle. A same-side entry
    /// returns false without advancing, which ends the aiming sequence at that entry.
    /// </summary>
    private bool nextTarget2()
    {
        _currentTarget = null;

        //结束
        if (_targetIndex >= this._once.hitList.Length)
        {
            return false;
        }

        TargetData targetData = this._once.hitList[_targetIndex];
        Unit targetUnit = BattleControl.GetInstance().getUnitById(targetData.targetId);
        //同边不处理
        if (targetUnit.isAttack == this.isAttack)
        {
            return false;
        }

        _currentTarget = targetUnit._transform;
        _targetIndex++;

        return true;
    }

    /// <summary>
    /// Stops the looping sound before the burst so that bomeEffect2 can restart it on bullet 0.
    /// </summary>
    private void doFire2(int targetIndex)
    {
        if (this.anim != null)
        {
            anim.Play(Unit.anim_attack);
        }
        
        if (this.soundFire != null)
        {
            this.soundFire.Stop();
        }
        

        StartCoroutine(this.doBulletFire(targetIndex));
    }

    /// <summary>
    /// Three bullets 0.1 s apart, the first at once, so a burst spans 0.2 s.
    /// </summary>
    private IEnumerator doBulletFire(int targetIndex)
    {
        for(int i = 0; i<this.bulletNumber; i++)
        {
            this.fireEffect2();
            this.bomeEffect2(targetIndex, i);
            yield return new WaitForSeconds(0.1f);
        }
    }

    private void fireEffect2()
    {
        GameObject effect = this._fightEffectManager.getBattleEffect(SkillEffectPool.Type.fire_armoredcar).gameObject;
        effect.transform.position = this.firePoint.position;
        effect.transform.rotation = this.firePoint.rotation;
        effect.transform.parent = this.firePoint;
        this._fireEffectList[this._fireEffectLength] = effect;
        this._fireEffectLength++;

    }

    /// <summary>
    /// Sound starts on each target's first bullet and stops only on the last bullet of the final
    /// list entry.
    /// </summary>
    private void bomeEffect2(int targetIndex, int hitIndex)
    {
        if (this.soundFire != null)
        {
            //开火声音
            if (hitIndex == 0)
            {
                this.soundFire.Play();
            }
            else if (targetIndex == this._once.hitList.Length - 1 && hitIndex == this.bulletNumber - 1)
            {      
                this.soundFire.Stop();
            }
        }
        
        TargetData targetData = this._once.hitList[targetIndex];
        //子弹创建在发射孔位置
        GameObject bomb = this._bombManager.getBattleBomb(BombManager.Type.armoredcar).gameObject;
        bomb.transform.position = this.firePoint.position;
        bomb.transform.rotation = this.firePoint.rotation;

        Unit targetUnit = BattleControl.GetInstance().getUnitById(targetData.targetId);
        LineMove logic = null;
        BaseMoveLogic baseLogic = bomb.GetComponent<BaseMoveLogic>();
        // The pooled bomb's existing movement component is removed at once, so the LineMove added
        // next is its only movement logic.
        DestroyImmediate(baseLogic);

        if (logic == null)
        {
            logic = bomb.AddComponent<LineMove>();
        }
        logic.enabled = true;

        logic._index = targetIndex;
        logic._hitIndex = hitIndex;
        Vector3 distance = targetUnit.hitPoint.position - bomb.transform.position;
        bomb.transform.rotation = Quaternion.LookRotation(distance, Vector3.up);
        // Flies straight at speed 200 over the measured distance to the target's hitPoint and
        // reports arrival to bomeFinish2.
        logic.setParam(targetUnit, new BaseMoveLogic.CallBack(this.bomeFinish2), 200f, distance.magnitude, distance.normalized, false, false);

        // For entries flagged isJumpDan the projectile is not auto-removed on arrival.
        if (targetData.isJumpDan)
        {
            logic.isAutoRemove = false;
        }
    }

    /// <summary>
    /// Every bullet shows a hit effect, but damage comes only from the last bullet per entry, so
    /// each entry is hit once. The turn ends when the last bullet of the last entry arrives.
    /// </summary>
    private void bomeFinish2(BaseMoveLogic moveLogic)
    {
        LineMove script = moveLogic as LineMove;

        TargetData targetData = this._once.hitList[script._index];

        Unit targetUnit = script._targetUnit;

        if (script._hitIndex == this.bulletNumber - 1)
        {
            targetUnit.hit(targetData, 0, 1);
        }

        this.hitEffect2(targetUnit, targetData, script._endPosition);

        if (script._index == this._once.hitList.Length - 1 && script._hitIndex == this.bulletNumber - 1)
        {
            this.onFireEnd();
            StartCoroutine(this.nextOnceWithDelay(1f));
        }
    }

    /// <summary>
    /// Shows the hit_miss effect at the target's hitPoint, moved to the projectile's end position
    /// when the entry has isHitGround.
    /// </summary>
    private void hitEffect2(Unit targetUnit, TargetData hitData, Vector3 hitPosition)
    {
        GameObject effect = null;

        effect = this._fightEffectManager.getBattleEffect(SkillEffectPool.Type.hit_miss).gameObject;


        effect.transform.position = targetUnit.hitPoint.position;
        effect.transform.rotation = targetUnit.hitPoint.rotation;

        if (hitData.isHitGround)
        {
            effect.transform.position = hitPosition;
        }

        this._fireEffectList[this._fireEffectLength] = effect;
        this._fireEffectLength++;

        //命中声音
        AudioSource soundEffect = AudioManager.getInstance().getBattleSound(AudioManager.Type.com_hit);
    }
}
