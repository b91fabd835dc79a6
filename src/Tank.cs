/*
 * Drives a tank unit: locating its model parts, aiming its turret, firing one shell per entry in
 * the current hit list and showing its death effect. onFire clears earlier effects, resets
 * _targetIndex and picks the first target. Each onUpdate in the fire state then turns
 * RotationPoint toward that target and fires once it is aligned and cooled down. doFire spawns the
 * muzzle flash and smoke through _fightEffectManager and a LineMove shell through _bombManager.
 * When a shell arrives, bomeFinish applies the hit and spawns the impact effect. After the shell
 * for the last hit-list entry, it ends the attack and starts the next one after a delay.
 */
using UnityEngine;
using System.Collections;

public class Tank : Unit
{
    public Transform RotationPoint;                      // Transform of the turret's center of rotation.
    public Transform firePoint;                            // Child transform of the tank, where the shells are spawned.

    private AudioSource soundFire;
    private Transform _currentTarget;
    /// <summary>
    /// Always one past the index of _currentTarget, because nextTarget increments it after choosing
    /// a target.
    /// </summary>
    private int _targetIndex;

	private float _moveSpeedFire = 1f;
    private float _turnSpeedPao = 6f;
    /// <summary>
    /// Base seconds between shots; onUpdate divides it by bombFlySpeedScale, so a scale of 2 gives
    /// 0.15 seconds.
    /// </summary>
    private float _cooldown = 0.3f;    
    private float _cooltime;

    private bool _isReadyFire;

    public override void onLoad()
    {
        // Transform.Find returns null when a path is absent; later code checks rootPoint,
        // firePoint and BloodPoint for null but uses hitPoint and RotationPoint directly.
        anim = unitModel.gameObject.GetComponent<Animation>();
        hitPoint = unitModel.Find("Root/HitPoint");
        firePoint = unitModel.Find("Root/dipan/houzuoli/RotationPoint/FirePoint");
        rootPoint = unitModel.Find("Root");
		RotationPoint = unitModel.Find("Root/dipan/houzuoli/RotationPoint");
        BloodPoint = unitModel.Find("Root/BloodPoint");

        if (rootPoint != null)
        {
            // The movement sound loops at volume 0.2 on the Root object and does not play on
            // creation.
            soundTankMove = rootPoint.gameObject.AddComponent<AudioSource>();
            soundTankMove.clip = AudioClipManager.getInstance().soundTankMove;
            soundTankMove.loop = true;
            soundTankMove.playOnAwake = false;
            soundTankMove.volume = 0.2f;
        }
        if (firePoint != null)
        {
            soundFire = firePoint.gameObject.AddComponent<AudioSource>();
            soundFire.clip = AudioClipManager.getInstance().soundTankFire;
            soundFire.playOnAwake = false;
        }       

        if (BloodPoint == null)
        {
            // Without a BloodPoint child, the unit's own transform stands in.
            BloodPoint = _transform;
        }            
    }

    protected override void onUpdate()
    {
		if (state == UnitState.fire && _currentTarget != null) {					
			Vector3 direction = _currentTarget.position - RotationPoint.position;			
			// The look rotation gets an extra 90 degrees around the turret's local up axis, and
			// the move branch uses the same offset.
			Quaternion target = Quaternion.LookRotation(direction, Vector3.up) * Quaternion.Euler (new Vector3 (0, 90, 0));
			float off = Quaternion.Angle(target, RotationPoint.rotation);			
			// _cooltime only counts down inside this branch, so firing needs both alignment within
			// 1 degree and an expired cooldown. Lerp moves a fraction of deltaTime times 6 of the
			// remaining angle each frame, about 10% at 60 frames per second.
			if (off > 1f || _cooltime > 0) {
				_cooltime -= Time.deltaTime;
				RotationPoint.rotation = Quaternion.Lerp(RotationPoint.rotation, target, Time.deltaTime * _turnSpeedPao);
			}
			else{
				_isReadyFire = false;
				// Trace: onFire sets the index to 0 and nextTarget selects hitList[0], making it
				// 1. This shot therefore uses entry 0, and the next nextTarget selects hitList[1].
				// Once the index reaches hitList.Length, nextTarget returns false and the unit
				// stands.
				doFire(_targetIndex - 1);
				_cooltime = _cooldown / bombFlySpeedScale;
				if (!nextTarget()) {
					state = UnitState.stand;
                }			
			}
		} else if(state == UnitState.move) {
			// While moving, the turret eases back to face the hull's forward direction.
			var direction = this._transform.TransformDirection (Vector3.forward);
			Quaternion target = Quaternion.LookRotation(direction, Vector3.up) * Quaternion.Euler (new Vector3 (0, 90, 0));
			float off = Quaternion.Angle(target, RotationPoint.rotation);			
			if(off>1f){
				RotationPoint.rotation = Quaternion.Lerp(RotationPoint.rotation, target, Time.deltaTime * _turnSpeedPao);
			}
		}

    }

    protected override void onMove()
    {
        anim.Play(anim_run);
    }

    protected override void onFire()
    {

        //启动特效
        clearFireEffect();
        // Resetting to 0 before nextTarget makes the first shot use hitList[0].
        _targetIndex = 0;
        _isReadyFire = true;
        nextTarget();
    }

    protected override void onHit()
    {
    }

    protected override void onDeath(UnitState state)
    {        
        deadEffect();
    }

    protected override void onEnter()
    {

    }

    protected override void onRevive()
    {
        if (effectDead != null)
        {
            Destroy(effectDead);
        }
    }

    private bool nextTarget()
    {
		if (_targetIndex >= _once.hitList.Length) {
						return false;
				}
		Battle.TargetData hitData = _once.hitList[_targetIndex];
		// The target id is resolved to a unit's transform at selection time, and that unit's Unit
		// component is later read from it.
		_currentTarget = BattleControl.GetInstance().getUnitById (hitData.targetId)._transform;
		_targetIndex++;
		return true;
    }

    //做发射效果
    private void doFire(int targetIndex)
    {
        //放炮震动屏幕
        BattleControl.GetInstance().shakeCamera();

        // Muzzle effects are spawned before the shell, and both are spawned in the same frame as
        // the camera shake.
        fireEffect();

        bomeEffect(targetIndex);

    }
    //炮口特效
    private void fireEffect()
    {        
        GameObject flash = _fightEffectManager.getBattleEffect(Battle.SkillEffectPool.Type.fire_tank).gameObject;
        flash.transform.position = firePoint.position;
        flash.transform.rotation = firePoint.rotation;
        // The flash is parented to firePoint so it follows the turret; the smoke below is placed
        // at the hull and left unparented.
        flash.transform.parent = firePoint;
        
        // _fireEffectLength is the next free slot in _fireEffectList; each shot adds two entries
        // and each hit adds one.
        _fireEffectList[_fireEffectLength] = flash;
        _fireEffectLength++;
        
        //炮口烟雾
        GameObject yanwuEffect = _fightEffectManager.getBattleEffect(Battle.SkillEffectPool.Type.common_yanwu).gameObject;
        yanwuEffect.transform.position = _transform.position;
        yanwuEffect.transform.rotation = _transform.rotation;
        _fireEffectList[_fireEffectLength] = yanwuEffect;        
        _fireEffectLength++;


        if (anim != null)
        {
            anim.Play(anim_attack);
        }

        if (soundFire != null)
        {
            // Stopping first restarts the clip, so rapid shots each play from the beginning.
            soundFire.Stop();
            soundFire.Play();
        }
    }

    //炸弹效果
    private void bomeEffect(int targetIndex)
    {        
        //飞弹
        GameObject bomb = _bombManager.getBattleBomb(BombManager.Type.tank).gameObject;
        bomb.transform.position = firePoint.position;
        bomb.transform.rotation = firePoint.rotation;        

        Unit _targetUnit = _currentTarget.gameObject.GetComponent<Unit>();

        LineMove bomeScript = null;
        BaseMoveLogic oldMove = bomb.GetComponent<BaseMoveLogic>();
        // A pooled shell can still carry the move component from its previous flight;
        // DestroyImmediate removes it before the new LineMove is added.
        DestroyImmediate(oldMove);

        if (bomeScript == null)
        {
            bomeScript = bomb.AddComponent<LineMove>();
        }    
        bomeScript.enabled = true;
        // The stored index lets bomeFinish find this shell's hit-list entry, since several shells
        // can be in flight at once.
        bomeScript._index = targetIndex;

		Battle.TargetData hitData = _once.hitList[bomeScript._index];

        // Must run before the flag checks below, because a dodge is turned into either a ground
        // hit or a jumping shell here.
        modifyFeiDanEffect( hitData);

        if (hitData.isHitGround) {
            // Integer Random.Range excludes its maximum, so the ground point is offset by 2 or 3
            // units on both x and z, for example (3, 0, 2).
            Vector3 hitPosition = _targetUnit._transform.position + new Vector3(Random.Range(2, 4), 0, Random.Range(2, 4));
            Vector3 direction = hitPosition - bomb.transform.position;
            bomb.transform.rotation = Quaternion.LookRotation(direction, Vector3.up);
            // Speed 200 over exactly the distance to the aim point, so the shell stops at that
            // point and bomeFinish is called.
            bomeScript.setParam(_targetUnit,new BaseMoveLogic.CallBack(bomeFinish),200f,direction.magnitude,direction.normalized,false,false);
         }else{
            Vector3 direction = _targetUnit.hitPoint.position - bomb.transform.position;
            bomb.transform.rotation = Quaternion.LookRotation(direction, Vector3.up);
            bomeScript.setParam(_targetUnit, new BaseMoveLogic.CallBack(bomeFinish), 200f, direction.magnitude, direction.normalized,false,false);         
         }

        if (hitData.isJumpDan == true) {
            // Keeps the shell alive after arrival so doJumpDan can reuse it for the bounce.
            bomeScript.isAutoRemove = false;
         }


   
    }

    private void bomeFinish(BaseMoveLogic script)
    {

		Battle.TargetData effectHitData = _once.hitList[script._index];

		Unit _targetUnit = script._targetUnit as Unit;
		// Damage is applied when the shell arrives, not when it is fired.
		_targetUnit.hit(effectHitData,0,1);

        hitEffect(_targetUnit, effectHitData,script._endPosition);

        // The attack ends when the shell for the last hit-list entry arrives, and the next action
        // starts one second later.
        if (script._index == (_once.hitList.Length - 1) )
        {
            onFireEnd();
            StartCoroutine(nextOnceWithDelay(1f));
        }
        if (effectHitData.isJumpDan)
        {
            // The bounce runs after the hit has been applied and the impact effect spawned.
            StartCoroutine(doJumpDan(script as LineMove, _targetUnit));
        }
    }

    private void modifyFeiDanEffect(Battle.TargetData targetData)
    {
        //修改下效果
        if (targetData.isDodge)
        {
            // A roll of 50 or less turns the dodge into a ground hit; any other roll makes the
            // shell bounce.
            if(BTools.getRandomInt(100)<=50) {
                targetData.isHitGround = true;
            }else{
                targetData.isJumpDan = true;
            }
        }

    
    }

    //闪避时，会使得特效弹开
    IEnumerator doJumpDan(LineMove script, Unit targetUnit)
    {
        // Waits until the end of the frame before reusing the LineMove that has just finished.
        yield return new WaitForEndOfFrame();
        script.transform.position = targetUnit.hitPoint.position;        

        // The shell's previous direction is rotated by -30 to 29 degrees around y and 30 to 59
        // degrees around z, since integer ranges exclude their maximum.
        Vector3 jumpDir = Quaternion.Euler(new Vector3(0, UnityEngine.Random.Range(-30, 30), UnityEngine.Random.Range(30, 60))) * script._direction;
        // The bounce flies 100 units at speed 200 with no callback, and auto-removal is turned
        // back on so the shell disappears after this second flight.
        script.setParam(targetUnit, null, 200f, 100f, jumpDir,false, false);
        script.isAutoRemove = true;
        script.enabled = true;

        yield return null;

    }

    private void hitEffect(Unit targetUnit,Battle.TargetData hitData,Vector3 hitPosition)
    {
        GameObject hitEffect = null;

        // Priority is miss, then ground hit, then a normal tank hit.
        if (hitData.isHitMiss)
        {
            hitEffect = _fightEffectManager.getBattleEffect(Battle.SkillEffectPool.Type.hit_miss).gameObject;
        }
        else if (hitData.isHitGround)
        {
            hitEffect = _fightEffectManager.getBattleEffect(Battle.SkillEffectPool.Type.hit_ground).gameObject;
        }
        else {
            hitEffect = _fightEffectManager.getBattleEffect(Battle.SkillEffectPool.Type.hit_tank).gameObject;
        }       

        hitEffect.transform.position = targetUnit.hitPoint.position;
        hitEffect.transform.rotation = targetUnit.hitPoint.rotation;

        if (hitData.isHitGround)
        {
            // Ground hits move the effect to the shell's end point instead of the target's hit
            // point.
            hitEffect.transform.position = hitPosition;

        }

        _fireEffectList[_fireEffectLength] = hitEffect;
        _fireEffectLength++;

        AudioSource _soundEffect = AudioManager.getInstance().getBattleSound(AudioManager.Type.com_hit);


    }

    private void deadEffect()
    {
        if (effectDead != null)
        {
            UnityEngine.Object.Destroy(effectDead);
            effectDead = null;
        }
        // Random.Range(0, 100) gives 0 to 99, so values below 50 pick the variant that sets state
        // to nothing, a 50% chance. A unit already in that state always gets it.
        explosionPer = 50.0f;

        GameObject prefab = null;
        if (UnityEngine.Random.Range(0, 100) < explosionPer || state == UnitState.nothing)
        {
            state = UnitState.nothing;
            prefab = Race.Singleton<Race.PrefabPool>.Instance.GetPrefab("Effect/Battle/Die/Die_Tank_02");
        }
        else
        {
            prefab = Race.Singleton<Race.PrefabPool>.Instance.GetPrefab("Effect/Battle/Die/Die_Tank_01");
              
        }
        effectDead = NGUITools.AddChild(_tankLayer, prefab);
        effectDead.transform.position = _transform.position;
        effectDead.transform.rotation = _transform.rotation;

        if (state == UnitState.nothing)
        {
            // Only the variant for the nothing state gets a random yaw between 0 and 359 degrees
            // on top of the hull rotation.
            effectDead.transform.rotation = _transform.rotation * Quaternion.Euler(new Vector3(0, UnityEngine.Random.Range(0, 360), 0));
        }

        AudioSource soundDead = effectDead.AddComponent<AudioSource>();
        soundDead.clip = AudioClipManager.getInstance().soundDead;
        soundDead.playOnAwake = false;
        // The death sound lives on the effect object, so onRevive's Destroy of effectDead also
        // removes it.
        soundDead.Play();
    }

}
