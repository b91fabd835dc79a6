/*
 * Runs an artillery unit's firing turn against the shared hit list in _once. onFire starts at the
 * first entry. onUpdate yaws the whole unit toward each target and, when _unitData.VerRotate is
 * set, also raises the barrel pivot to a fixed elevation. Once aimed and cooled it fires one shell
 * per entry, flying straight or on a parabola, and bomeFinish applies the damage. The shell of the
 * last entry ends the turn through onFireEnd and nextOnceWithDelay, and while moving the barrel is
 * lowered back to level.
 */
using UnityEngine;
using Battle;
using Race;

public class Artillery : Unit
{
    /// <summary>
    /// The unit's own transform, so the whole unit turns to aim.
    /// </summary>
    private Transform RotationPoint;
    /// <summary>
    /// Barrel elevation pivot with no fallback; onUpdate reads it in both fire and move states, so
    /// the model must contain it.
    /// </summary>
    private Transform RotationPointUp;

    /// <summary>
    /// Has no fallback; fireEffect and bomeEffect read its position.
    /// </summary>
    private Transform firePoint;

    private AudioSource soundFire;

    private Transform _currentTarget;
    private int _targetIndex;
    private float _cooltime;

    /// <summary>
    /// Shells fly on a parabola unless this is set to line or the unit data has VerRotate off.
    /// </summary>
    private BombPath _bombPath = BombPath.parabole;
    private float _turnSpeedFire = 5f;
    /// <summary>
    /// Divided by Unit.bombFlySpeedScale when applied; a scale of 2 gives 0.15 s between shells.
    /// </summary>
    private float _cooldown = 0.3f;

    private float _turnSpeedRock = 4f;
    /// <summary>
    /// Applied as a negative rotation about the pivot's local z axis, and passed to ParaboleMove as
    /// the launch angles.
    /// </summary>
    private float rotationDegree = 15f;       //x轴上固有抬高值

	
	public override void onLoad()
    {
        this.anim = this.unitModel.gameObject.GetComponent<Animation>();
        this.hitPoint = this.unitModel.Find("Root/HitPoint");
        this.firePoint = this.unitModel.Find("Root/dipan/RotationPoint2/RotationPoint/FirePoint");
        this.rootPoint = this.unitModel.Find("Root");
        this.RotationPoint = this._transform;
        this.RotationPointUp = this.unitModel.Find("Root/dipan/RotationPoint2/RotationPoint");
        this.BloodPoint = this.unitModel.Find("Root/BloodPoint");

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
            this.soundFire.clip = AudioClipManager.getInstance().soundPaoFire;
            this.soundFire.playOnAwake = false;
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
            Quaternion quaternionAll = Quaternion.LookRotation(direction, Vector3.up);

            float angleAll = Quaternion.Angle(quaternionAll, this.RotationPoint.rotation);

            //抬起角度
            Quaternion quaternionUp = Quaternion.Euler(0f, 0f, -rotationDegree);
            float angleUp = Quaternion.Angle(quaternionUp, this.RotationPointUp.localRotation);
            //没有抬高值，就不用控制高度角了
            if (!this._unitData.VerRotate)
            {
                // Units without vertical rotation ignore elevation, so only yaw and cooldown gate
                // firing.
                angleUp = 0;
            }

            // Fires once yaw and elevation are both within 0.5 degrees and the cooldown has
            // expired.
            if (angleAll > 0.5 || this._cooltime > 0 || angleUp > 0.5)
            {
                this._cooltime -= Time.deltaTime;
                this.RotationPoint.rotation = Quaternion.Lerp(this.RotationPoint.rotation, quaternionAll, Time.deltaTime * _turnSpeedFire);
                if (this._unitData.VerRotate)
                {
                    this.RotationPointUp.localRotation = Quaternion.Lerp(this.RotationPointUp.localRotation, quaternionUp, Time.deltaTime * _turnSpeedRock);
                }
            }
            else
            {
                // Fires before nextTarget advances, so bomeEffect reads _targetIndex - 1 as the
                // entry being shot.
                this.doFire();

                this._cooltime = this._cooldown / Unit.bombFlySpeedScale;

                if (!this.nextTarget())
                {
                    this.state = Unit.UnitState.stand;
                }
            }
        }
        else if (this.state == UnitState.move)
        {
            //高度恢复
            Quaternion quaternionUp1 = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            // Lowers the barrel toward level at _turnSpeedRock until it is within 1 degree.
            float angleUp1 = Quaternion.Angle(quaternionUp1, this.RotationPointUp.localRotation);
            if (angleUp1 > 1f)
            {
                this.RotationPointUp.localRotation = Quaternion.Lerp(this.RotationPointUp.localRotation, quaternionUp1, Time.deltaTime * _turnSpeedRock);
            }
        }
    }

    protected override void onMove()
    {
        this.anim.Play(Unit.anim_run);
    }

    /// <summary>
    /// The result of nextTarget is ignored here; an empty list leaves _currentTarget null and
    /// nothing fires.
    /// </summary>
    protected override void onFire()
    {
        this.clearFireEffect();
        this._targetIndex = 0;
        // The last turn's target is dropped first, so with an empty list no firing happens.
        this._currentTarget = null;
        this.nextTarget();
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

    /// <summary>
    /// Does not check sides. At the end of the list it keeps the last target, and onUpdate stops
    /// only because the state is set to stand.
    /// </summary>
    private bool nextTarget()
    {
        //结束
        if (this._targetIndex >= this._once.hitList.Length)
        {
            return false;
        }

        TargetData targetData = this._once.hitList[_targetIndex];
        _currentTarget = BattleControl.GetInstance().getUnitById(targetData.targetId)._transform;
        _targetIndex++;

        return true;
    }

    private void doFire()
    {
        this.fireEffect();
        //抖动
        BattleControl.GetInstance().shakeCamera();
        this.bomeEffect();
    }

    /// <summary>
    /// The muzzle flash is parented to firePoint so it follows the barrel; the smoke is placed at
    /// the unit base.
    /// </summary>
    private void fireEffect()
    {
        GameObject effect = this._fightEffectManager.getBattleEffect(SkillEffectPool.Type.fire_artillery).gameObject;
        effect.transform.position = this.firePoint.position;
        effect.transform.rotation = this.firePoint.rotation;
        effect.transform.parent = this.firePoint;
        this._fireEffectList[this._fireEffectLength] = effect;
        this._fireEffectLength++;

        //烟雾
        GameObject effect2 = this._fightEffectManager.getBattleEffect(SkillEffectPool.Type.common_yanwu).gameObject;
        effect2.transform.position = this._transform.position;
        effect2.transform.rotation = this._transform.rotation;
        this._fireEffectList[this._fireEffectLength] = effect2;
        this._fireEffectLength++;

        //开火
        if (this.anim != null)
        {
            anim.Play(Unit.anim_attack);
        }
        
        //声音
        if (this.soundFire)
        {
            this.soundFire.Play();
        }
    }

    /// <summary>
    /// The shell flies at speed 200 on the straight path and 150 on the parabola, where it starts
    /// from the muzzle position at the fixed elevation.
    /// </summary>
    private void bomeEffect()
    {
        GameObject bomb = this._bombManager.getBattleBomb(BombManager.Type.tank).gameObject;
        bomb.transform.position = this.firePoint.position;
        bomb.transform.rotation = this.firePoint.rotation;

        Unit targetUnit = this._currentTarget.gameObject.GetComponent<Unit>();
        Vector3 distance = targetUnit.hitPoint.position - bomb.transform.position;
        bomb.transform.rotation = Quaternion.LookRotation(distance, Vector3.up);


        DestroyImmediate(bomb.GetComponent<BaseMoveLogic>());

        if (this._bombPath == BombPath.line || this._unitData.VerRotate==false)
        {
            LineMove logic = bomb.AddComponent<LineMove>();
            logic.enabled = true;
            logic._index = this._targetIndex - 1;
            logic.setParam(targetUnit, new BaseMoveLogic.CallBack(this.bomeFinish), 200f, distance.magnitude, distance.normalized, false, false);
        }
        else
        {
            ParaboleMove logic = bomb.AddComponent<ParaboleMove>();
            logic.enabled = true;
            logic._index = this._targetIndex - 1;
            //炮口的方向作为抛线的开始方向
            logic.setParam(targetUnit, targetUnit.hitPoint.position, new BaseMoveLogic.CallBack(this.bomeFinish), 150f, bomb.transform.position, -rotationDegree, rotationDegree, false, false, true);
        }
    }

    /// <summary>
    /// Each shell applies its own entry's hit. The last entry's shell ends the turn, whether or not
    /// earlier shells are still flying.
    /// </summary>
    private void bomeFinish(BaseMoveLogic script)
    {
        TargetData targetData = this._once.hitList[script._index];
        Unit targetUnit = script._targetUnit;
        targetUnit.hit(targetData, 0, 1);

        this.hitEffect(targetUnit);

        if (script._index == this._once.hitList.Length - 1)
        {
            this.state = Unit.UnitState.stand;
            this.onFireEnd();
            StartCoroutine(this.nextOnceWithDelay(1f));
        }
    }

    private void hitEffect(Unit targetUnit)
    {
        GameObject effect = this._fightEffectManager.getBattleEffect(SkillEffectPool.Type.hit_artillery).gameObject;
        effect.transform.position = targetUnit.hitPoint.position;
        effect.transform.rotation = targetUnit.hitPoint.rotation;
        this._fireEffectList[this._fireEffectLength] = effect;
        this._fireEffectLength++;

        //命中声音
        AudioSource soundEffect = AudioManager.getInstance().getBattleSound(AudioManager.Type.com_hit);
    }

    /// <summary>
    /// Same scheme as the armored car: the explosion prefab is chosen for rolls below explosionPer
    /// or in the nothing state, and Die_Tank_01 otherwise.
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
            prefab = Singleton<PrefabPool>.Instance.GetPrefab("Effect/Battle/Die/Die_Tank_01");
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
}
