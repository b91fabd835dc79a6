/*
 * Drives a turreted ground unit that turns its turret to each hit-list target in turn and fires
 * one straight shell per target. onFire resets the target index and loads the first target. While
 * the state is fire, onUpdate eases RotationPoint toward that target. Once the turret is aimed and
 * the cooldown has run out, onUpdate fires, starts a cooldown and moves to the next target. Each
 * shell's LineMove calls bomeFinish, which applies the hit and, for the last entry, ends the
 * action. Entries marked isJumpDan bounce off their target and fly on.
 */
using UnityEngine;
using System.Collections;
using Race;
using System.Collections.Generic;
public class Fantan : Unit {
	
	public Transform RotationPoint;
	public Transform firePoint;
	private Transform fireBackPoint;
	private Transform _currentTarget;
	/// <summary>
	/// Index of the next hit-list entry to aim at. nextTarget advances it after loading a target,
	/// so the current target's entry is _targetIndex-1.
	/// </summary>
	private int _targetIndex=0;
	
	/// <summary>
	/// Time left before the next shot. It counts down only in the turning branch, and while it is
	/// above zero that branch keeps running.
	/// </summary>
	private float _cooltime=0;
	private bool _isReadyFire=false;
	private float _moveSpeedFire=1f;
	private float _turnSpeedPao=6f;
	private float _cooldown=0.3f;
	
	public override void onLoad()
	{
		anim=unitModel.gameObject.GetComponent<Animation>();
		hitPoint=unitModel.Find("Root/HitPoint");
		firePoint=unitModel.Find("Root/Dummy001/houzuoli/RotationPoint01/RotationPoint/FirePoint");
		fireBackPoint=unitModel.Find("Root/Dummy001/houzuoli/RotationPoint01/RotationPoint/FirePoint_Back");
		rootPoint=unitModel.Find("Root");
		RotationPoint=unitModel.Find("Root/Dummy001/houzuoli/RotationPoint01");
		BloodPoint=unitModel.Find("Root/BloodPoint");
		if(rootPoint!=null)
		{
			soundTankMove=rootPoint.gameObject.AddComponent<AudioSource>();
			soundTankMove.clip=AudioClipManager.getInstance().soundTankMove;
			soundTankMove.loop=true;
			soundTankMove.playOnAwake=false;
			soundTankMove.volume=0.2f;
		}
		if(BloodPoint==null)
		{
			BloodPoint=_transform;
		}
	}
	protected override void onUpdate ()
	{
		if(state==UnitState.fire&&_currentTarget!=null)
		{
			Vector3 dir = _currentTarget.position-RotationPoint.position;
			// The aim is the look rotation plus a fixed 90-degree turn about Y, compared against
			// the turret's world rotation.
			Quaternion currentRotation= Quaternion.LookRotation(dir,Vector3.up)*Quaternion.Euler(new Vector3(0,90,0));
			float angle = Quaternion.Angle(currentRotation,RotationPoint.rotation);
			// Fires only when the turret is within 1 degree of the aim and the cooldown has run
			// out. Otherwise it keeps turning at a rate of deltaTime*6.
			if(angle>1||_cooltime>0)
			{
				_cooltime-=Time.deltaTime;
				RotationPoint.rotation=Quaternion.Lerp(RotationPoint.rotation,currentRotation, Time.deltaTime*_turnSpeedPao);
			}else{
				_isReadyFire=false;
				doFire();
				// For example, with bombFlySpeedScale 2 the gap between shots is 0.3/2 = 0.15 s.
				_cooltime=_cooldown/Unit.bombFlySpeedScale;
				// After the last entry is fired, leaving the fire state stops the tracking.
				// Landings are handled separately in bomeFinish.
				if(!nextTarget())
				{
					state=UnitState.stand;
				}
			}
			
		}
		else if(state==UnitState.move)
		{
			// While the unit moves, the turret eases back to the hull's forward direction with the
			// same 90-degree offset.
			Vector3 dir = _transform.TransformDirection(Vector3.forward);
			Quaternion currentRotation=Quaternion.LookRotation(dir,Vector3.up)*Quaternion.Euler(new Vector3(0,90,0));
			float angle = Quaternion.Angle(currentRotation,RotationPoint.rotation);
			if(angle>1)
			{
				RotationPoint.rotation=Quaternion.Lerp(RotationPoint.rotation,currentRotation, Time.deltaTime*_turnSpeedPao);
			}
		}
	}

	protected override void onMove ()
	{
		anim.Play(anim_run);
	}
	
	protected override void onFire ()
	{
		clearFireEffect();
		// Starts a new volley from entry 0. nextTarget then loads the first target and sets
		// _targetIndex to 1.
		_targetIndex=0;
		_isReadyFire=true;
		nextTarget();
	}
	
	protected override void onHit ()
	{
	}
	
	protected override void onDeath (UnitState state)
	{
		deadEffect();
	}
	
	protected override void onEnter ()
	{
	}
	
	protected override void onRevive ()
	{
		if(effectDead!=null)
		{
			GameObject.Destroy(effectDead);
		}
	}
	
	bool nextTarget()
	{
		if(_targetIndex>=_once.hitList.Length)
		{
			return false;
		}
		Battle.TargetData hitData =_once.hitList[_targetIndex];
		Unit targetUnit= BattleControl.GetInstance().getUnitById(hitData.targetId);
		_currentTarget=targetUnit._transform;
		_targetIndex+=1;
		return true;
	}
	
	void doFire()
	{
		fireEffect();
		bomeEffect();
	}
	
	void fireEffect()
	{
		GameObject effectFlash=_fightEffectManager.getBattleEffect(Battle.SkillEffectPool.Type.fire_rockcar).gameObject;
		effectFlash.transform.position=fireBackPoint.position;
		effectFlash.transform.rotation=fireBackPoint.rotation;
		_fireEffectList[_fireEffectLength]=effectFlash;
		_fireEffectLength++;
	}
	
	
	void bomeEffect()
	{
		AudioSource sound=AudioManager.getInstance().getBattleSound(AudioManager.Type.rockcar);
		
		GameObject bomb = _bombManager.getBattleBomb(BombManager.Type.rockcar).gameObject;
		bomb.transform.position = firePoint.position;
		bomb.transform.rotation = firePoint.rotation;
		Unit target=_currentTarget.gameObject.GetComponent<Unit>();
		LineMove script=null;
		BaseMoveLogic oldScript=bomb.GetComponent<BaseMoveLogic>();
		GameObject.DestroyImmediate(oldScript);
		if(script==null)
		{
			script=bomb.AddComponent<LineMove>();
		}
		script.enabled=true;
		script._index=_targetIndex-1;
		Battle.TargetData hitData =_once.hitList[script._index];
		
		// Must run before the isHitGround check below, because it may set that flag.
		modifyFeiDanEffect(hitData);
		if(hitData.isHitGround)
		{
			// A ground hit aims at a point beside the target. Integer Random.Range excludes its
			// maximum, so each offset is 2 or 3 units.
			Vector3 endPos=target._transform.position+new Vector3(UnityEngine.Random.Range(2,4),0,UnityEngine.Random.Range(2,4));
			Vector3 dirEnd =endPos-bomb.transform.position;
			bomb.transform.rotation = Quaternion.LookRotation(dirEnd,Vector3.up);
			script.setParam(target, bomeFinish, 160F, dirEnd.magnitude,dirEnd.normalized,true,false);
		}else{
			Vector3 dirEnd = target.hitPoint.position - bomb.transform.position;
			bomb.transform.rotation = Quaternion.LookRotation(dirEnd,Vector3.up);
			script.setParam(target, bomeFinish, 160F, dirEnd.magnitude,dirEnd.normalized,true,false);
		}
		
		// Bouncing shells are kept after arrival so that doJumpDan can launch them again.
		if(hitData.isJumpDan)
		{
			script.isAutoRemove=false;
		}
		
	}
	
	void bomeFinish(BaseMoveLogic script)
	{
		Battle.TargetData hitData =_once.hitList[script._index];
		Unit targetUnit= script._targetUnit;
		targetUnit.hit(hitData,0,1);
		hitEffect(targetUnit,hitData,script._endPosition);
		// The action ends when the shell of the last entry lands, judged by its index rather than
		// by a landing count. The next action starts 1 s later.
		if(script._index==_once.hitList.Length-1)
		{
			onFireEnd();
			StartCoroutine(nextOnceWithDelay(1));
		}
		if(hitData.isJumpDan)
		{
			StartCoroutine(doJumpDan(script as LineMove,targetUnit));
		}
	}
	
	void modifyFeiDanEffect(Battle.TargetData targetData)
	{
		// A dodged entry becomes a ground hit when getRandomInt(100) returns 50 or less.
		if(targetData.isDodge&&BTools.getRandomInt(100)<=50)
		{
			targetData.isHitGround=true;
		}
	}
	
	IEnumerator doJumpDan(LineMove script,Unit targetUnit)
	{
		// Waits until the end of the frame, then relaunches the same LineMove from the target's
		// hit point.
		yield return new WaitForEndOfFrame();
		script.transform.position=targetUnit.hitPoint.position;
		// Turns the previous direction by a random Y angle of -30..29 and a Z angle of 30..59
		// degrees. The shell then flies 100 units at speed 200 with no callback and is removed on
		// arrival.
		Vector3 jumpDir= Quaternion.Euler(new Vector3(0f,UnityEngine.Random.Range(-30,30),UnityEngine.Random.Range(30,60)))*script._direction;
		script.setParam(targetUnit, null, 200F,100,jumpDir,false,false);
		script.isAutoRemove=true;
		script.enabled=true;
		yield return null;
	}
	
	void hitEffect(Unit targetUnit,Battle.TargetData hitData,Vector3 hitPosition)
	{
		GameObject effectHit=null;
		if(hitData.isHitMiss)
		{
			effectHit=_fightEffectManager.getBattleEffect(Battle.SkillEffectPool.Type.hit_miss).gameObject;
		}else if(hitData.isHitGround)
		{
			effectHit=_fightEffectManager.getBattleEffect(Battle.SkillEffectPool.Type.hit_ground).gameObject;
		}else{
			effectHit=_fightEffectManager.getBattleEffect(Battle.SkillEffectPool.Type.hit_rockcar).gameObject;
		}
		effectHit.transform.position=targetUnit.hitPoint.position;
		effectHit.transform.rotation=targetUnit.hitPoint.rotation;
		if(hitData.isHitGround)
		{
			// Ground-hit effects sit where the shell ended. Other effects stay on the target's hit
			// point.
			effectHit.transform.position=hitPosition;
		}
		_fireEffectList[_fireEffectLength]=effectHit;
		_fireEffectLength++;
	}
	
	void deadEffect()
	{
		if(effectDead!=null)
		{
			// Any earlier death effect is destroyed first, so at most one exists per unit.
			GameObject.Destroy(effectDead);
			effectDead=null;
		}
		explosionPer=50;
		GameObject prefab=null;
		// Range(0,100) yields 0..99, so with explosionPer 50 the values 0..49 pick the larger
		// explosion, a 50% chance. A unit whose field state is already nothing gets the larger
		// explosion regardless.
		if(UnityEngine.Random.Range(0,100)<explosionPer||state==UnitState.nothing)
		{
			state=UnitState.nothing;
			prefab=Singleton<PrefabPool>.Instance.GetPrefab("Effect/Battle/Die/Die_Tank_02");
		}else{
			prefab=Singleton<PrefabPool>.Instance.GetPrefab("Effect/Battle/Die/Die_Tank_01");
		}
		effectDead=NGUITools.AddChild(_tankLayer, prefab);
		effectDead.transform.position=_transform.position;
		effectDead.transform.rotation=_transform.rotation;
		if(state==UnitState.nothing)
		{
			// The larger explosion also gets a random yaw of 0..359 degrees.
			effectDead.transform.rotation=_transform.rotation*Quaternion.Euler(new Vector3(0f,UnityEngine.Random.Range(0,360),0f));
		}
		AudioSource sound=effectDead.AddComponent<AudioSource>();
		sound.clip=AudioClipManager.getInstance().soundDead;
		sound.playOnAwake=false;
		sound.Play();
	}
}
