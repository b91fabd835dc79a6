/*
 * Drives a rocket-launcher unit. In the fire state it tilts its launcher up, then launches one
 * arcing rocket per hit-list entry. When the tilt is reached, onUpdate calls doFire once and
 * switches to stand. doFire shows a muzzle flash and starts doNextFire, which launches the rockets
 * in sequence. Each rocket's ParaboleMove calls bomeFinish, which applies the hit and counts
 * landings in _landCount. The final landing ends the action. While moving, the launcher eases back
 * to the rest rotation captured in onLoad.
 */
using UnityEngine;
using System.Collections;
using Race;
using System.Collections.Generic;

public class RockCar : Unit {
	
	private Transform firePoint;
	private Transform fireBackPoint;
	private Transform rotationpoint;
	private AudioSource  soundFire;
	
	/// <summary>
	/// Launcher rest rotation, read once in onLoad. The move state eases back to it.
	/// </summary>
	private Quaternion _baseRoatation;
	
	private int _landCount;
	private float _turnSpeedRock=5f;
	/// <summary>
	/// Launcher tilt in degrees. Fire raises the launcher to -25 about Z, and each ParaboleMove
	/// also receives this value.
	/// </summary>
	private float rotationDegree=25;
	public override void onLoad()
	{
		anim=unitModel.gameObject.GetComponent<Animation>();
		rootPoint=unitModel.Find("Root");
		hitPoint=unitModel.Find("Root/HitPoint");
		firePoint=unitModel.Find("Root/Dummy001/houzuoli/RotationPoint01/RotationPoint/FirePoint");
		fireBackPoint=unitModel.Find("Root/Dummy001/houzuoli/RotationPoint01/RotationPoint/FirePoint_Back");
		// Unlike the other points, this one has no fallback, so the model must contain it or the
		// next line throws.
		rotationpoint=unitModel.Find("Root/Dummy001/houzuoli/RotationPoint01/RotationPoint");
		_baseRoatation=rotationpoint.localRotation;
		BloodPoint=unitModel.Find("Root/BloodPoint");
		if(rootPoint!=null)
		{
			soundTankMove=rootPoint.gameObject.AddComponent<AudioSource>();
			soundTankMove.clip=AudioClipManager.getInstance().soundTankMove;
			soundTankMove.loop=true;
			soundTankMove.playOnAwake=false;
			soundTankMove.volume=0.2f;
		}
		if(hitPoint==null)
		{
			hitPoint=_transform;
		}
		if(firePoint==null)
		{
			firePoint=_transform;
		}
		if(BloodPoint==null)
		{
			BloodPoint=_transform;
		}
	}
	protected override void onUpdate ()
	{
		if(state==UnitState.fire)
		{
			Quaternion toQuaternion = Quaternion.Euler(0,0,-rotationDegree);
			float angle = Quaternion.Angle(toQuaternion,rotationpoint.localRotation);
			if(angle>0.5)
			{
				// Tilt speed scales with bombFlySpeedScale. The ease ends once the launcher is
				// within 0.5 degrees.
				rotationpoint.localRotation=Quaternion.Lerp(rotationpoint.localRotation,toQuaternion, Time.deltaTime*_turnSpeedRock*bombFlySpeedScale);
			}else{
				doFire();
				// Leaving the fire state here makes doFire run once per volley instead of every
				// frame.
				state=UnitState.stand;
			}
			
		}else if(state==UnitState.move)
		{
			Quaternion toQuaternion = _baseRoatation;
			float angle = Quaternion.Angle(toQuaternion,rotationpoint.localRotation);
			if(angle>0.5)
			{
				rotationpoint.localRotation=Quaternion.Lerp(rotationpoint.localRotation,toQuaternion, Time.deltaTime*_turnSpeedRock);
			}
		}
		// This is a separate if, so it also runs in the frame the fire branch switches to stand.
		// hitPoint then eases toward rootPoint's rotation at a rate of deltaTime*2.
		if(state==UnitState.stand)
		{
			Quaternion toQuaternion = rootPoint.rotation;
			float angle = Quaternion.Angle(toQuaternion,hitPoint.rotation);
			if(angle>0.5)
			{
				hitPoint.rotation=Quaternion.Lerp(hitPoint.rotation,toQuaternion, Time.deltaTime*2);
			}
		}
	}
	protected override void onMove ()
	{
		anim.Play(anim_run);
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
	void doFire()
	{
		// Old effects are released before new ones are stored. _landCount is reset 0.5 s before
		// the first launch.
		clearFireEffect();
		fireEffect();
		_landCount=0;
		StartCoroutine( doNextFire());
	}
	
	void fireEffect()
	{
		GameObject effectFlash=_fightEffectManager.getBattleEffect(Battle.SkillEffectPool.Type.fire_rockcar).gameObject;
		effectFlash.transform.position=fireBackPoint.position;
		effectFlash.transform.rotation=fireBackPoint.rotation;
		_fireEffectList[_fireEffectLength]=effectFlash;
		_fireEffectLength++;
	}
	
	void bomeEffect(int index)
	{
		Battle.TargetData hitData =_once.hitList[index];
		GameObject bomb = _bombManager.getBattleBomb(BombManager.Type.rockcar).gameObject;
		bomb.transform.position = firePoint.position;
		bomb.transform.rotation = firePoint.rotation;
		
		Unit targetUnit= BattleControl.GetInstance().getUnitById(hitData.targetId);
		Vector3 fireDir = firePoint.TransformDirection(Vector3.forward).normalized;
		ParaboleMove script=null;
		
		// Strips the pooled bomb's previous move component at once, so the added ParaboleMove is
		// its only move logic.
		GameObject.DestroyImmediate(bomb.GetComponent<BaseMoveLogic>());
		
		if(script==null)
		{
			script=bomb.AddComponent<ParaboleMove>();
		}
		script.enabled=true;
		script._index=index;
		// The target's hit-point position is copied at launch, so the rocket flies to where that
		// point was at that moment.
		script.setParam(targetUnit, targetUnit.hitPoint.position, bomeFinish,400,bomb.transform.position,-rotationDegree,rotationDegree,true,true,true);
		
		AudioSource sound=AudioManager.getInstance().getBattleSound(AudioManager.Type.rockcar);
	}
	
	void bomeFinish(BaseMoveLogic script)
	{
		Battle.TargetData hitData = _once.hitList[script._index];
		Unit targetUnit=script._targetUnit;
		targetUnit.hit(hitData,0,1);
		hitEffect(targetUnit);
		// Each landing puts the unit back in stand.
		state=UnitState.stand;
		// The last shell to land ends the action, in whatever order the shells land.
		_landCount++;
		if(_landCount==_once.hitList.Length)
		{
			onFireEnd();
			StartCoroutine(nextOnceWithDelay(1));
		}
	}
	
	void hitEffect(Unit targetUnit)
	{
		GameObject effectHit=_fightEffectManager.getBattleEffect(Battle.SkillEffectPool.Type.hit_rockcar).gameObject;
		effectHit.transform.position=targetUnit.rootPoint.position;
		effectHit.transform.rotation=targetUnit.rootPoint.rotation;
		_fireEffectList[_fireEffectLength]=effectHit;
		_fireEffectLength++;
	}
	
	void deadEffect()
	{
		if(effectDead!=null)
		{
			GameObject.Destroy(effectDead);
			effectDead=null;
		}
		explosionPer=40;
		GameObject prefab=null;
		// With explosionPer 40, Range values 0..39 choose Die_Tank_02, a 40% chance. Otherwise
		// Die_RocketGun_01 is used.
		if(UnityEngine.Random.Range(0,100)<explosionPer||state==UnitState.nothing)
		{
			state=UnitState.nothing;
			prefab=Singleton<PrefabPool>.Instance.GetPrefab("Effect/Battle/Die/Die_Tank_02");
		}else{
			prefab=Singleton<PrefabPool>.Instance.GetPrefab("Effect/Battle/Die/Die_RocketGun_01");
		}
		effectDead=NGUITools.AddChild(_tankLayer, prefab);
		effectDead.transform.position=_transform.position;
		effectDead.transform.rotation=_transform.rotation;
		if(state==UnitState.nothing)
		{
			effectDead.transform.rotation=_transform.rotation*Quaternion.Euler(new Vector3(0f,UnityEngine.Random.Range(0,360),0f));
		}
		AudioSource sound=effectDead.AddComponent<AudioSource>();
		sound.clip=AudioClipManager.getInstance().soundDead;
		sound.playOnAwake=false;
		sound.Play();
	}
	
	IEnumerator doNextFire()
	{
		// After 0.5 s, launches one rocket per entry in order, 0.2 s apart. For example, three
		// entries launch at 0.5, 0.7 and 0.9 s.
		yield return new WaitForSeconds(0.5f);

		int index=0;
		while(index<_once.hitList.Length)
		{
			bomeEffect(index);
			yield return new WaitForSeconds(0.2f);
			index++;
		}
	}
}
