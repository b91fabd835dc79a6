/*
 * Flies a helicopter unit in along the current fight's battle direction, fires two missiles at
 * each enemy entry of the hit list, heals entries on its own side, and then flies out. onMove and
 * onPrepare place the copter behind fireWaypoint and hand it to the CopterMove tracker. The
 * tracker's come state is given onCanFire as its callback, which leads to copterDoFire and the
 * doNextFire coroutine. bomeFinish and cureEffect share _landCount, which copterDoFire resets.
 * Once the count reaches the hit-list length, dofireEnd sends the tracker to readyGo with
 * onMoveOut as its callback.
 */
using UnityEngine;
using System.Collections;
using Race;
using System.Collections.Generic;

public class Copter :Unit
{
	/// <summary>
	/// Launch origin for missiles. If it has two or more children, the first two become separate
	/// launch points. If the model has no Root/FirePoint, it falls back to the unit's own
	/// transform.
	/// </summary>
	private Transform firePoint;
	public Transform enterWaypoint;
	public Transform standWaypoint;
	public Transform fireWaypoint;
	
	public CopterMove tracker;
	
	private Vector3 sceneDir;
	private float _flyBackTime;
	private int _landCount;
	private AudioSource soundMove;
	
	private float _turnSpeed=5f;
	
	public override void onLoad ()
	{
		rootPoint=unitModel.Find("Root");
		firePoint=unitModel.Find("Root/FirePoint");
		anim=unitModel.gameObject.GetComponent<Animation>();
		anim.Play("stand");
		if(hitPoint==null)
		{
			hitPoint=_transform;
		}
		if(firePoint==null)
		{
			firePoint=_transform;
		}
		// The rotor loop is added here but only onPrepare starts it and onMoveOut stops it, so the
		// entry flight from onMove plays no rotor sound.
		soundMove=unitModel.gameObject.AddComponent<AudioSource>();
		soundMove.clip=AudioClipManager.getInstance().soundCopter;
		soundMove.loop=true;
		soundMove.playOnAwake=false;
		soundMove.volume=1.0f;
	}
	
	protected override void onUpdate ()
	{
		
	}
	
	protected override void onPrepare ()
	{
		gameObject.SetActive(true);
		soundMove.Play();
		// battleDirections is indexed by fightIndex-1, so fightIndex counts from 1. The defending
		// side flies the opposite way.
		sceneDir=BattleControl.GetInstance().battleDirections[BattleControl.GetInstance().fightIndex-1];
		if(!isAttack){
			sceneDir=-sceneDir;
		}
		// Starts 40 units behind the fire waypoint, facing along sceneDir. For example, waypoint
		// (10,0,0) with sceneDir (0,0,3) gives a start of (10,0,-40).
		_transform.position=fireWaypoint.position-sceneDir.normalized*40;
		_transform.rotation=Quaternion.LookRotation(sceneDir);
		tracker.enabled=true;
		tracker.target=fireWaypoint;
		tracker.setState(CopterMove.State.come,isAttack,onCanFire);
	}
	
	protected override void onFire ()
	{
		// Allied copters fire from where they are. Others first run the approach in onPrepare,
		// whose tracker callback is onCanFire.
		if(isAllies)
		{
			onCanFire();
		}
		else
		{
			onPrepare();
		}
		showRedTips();
	}
	
	void onCanFire()
	{
		clearFireEffect();
		// A skill id ending in 1, such as 21, plays doShowSkill before firing. An id such as 20
		// fires at once.
		if(_once.skillId%10==1)
		{
			StartCoroutine(doShowSkill(copterDoFire));
		}
		else
		{
			copterDoFire();
		}
	}
	
	void copterDoFire()
	{
		// Reset before the coroutine starts. The first landing comes at least 0.2 s later, so no
		// landing is counted against a stale value.
		_landCount=0;
		StartCoroutine(doNextFire());
		state=UnitState.attack;
		tracker.state=CopterMove.State.attack;
	}

	protected override void onDeath (UnitState state)
	{
		gameObject.SetActive(false);
	}
	
	void onMoveOut()
	{
		soundMove.Stop();
		StartCoroutine(nextOnceWithDelay(0.5f));
	}
	
	void bomeEffect(int index,Transform childFirePoint,bool reportsHit)
	{
		Battle.TargetData hitData = _once.hitList[index];
		GameObject bomb = _bombManager.getBattleBomb(BombManager.Type.copter).gameObject;
		bomb.transform.position = childFirePoint.position;
		bomb.transform.rotation = childFirePoint.rotation;
		
		Unit targetUnit= BattleControl.GetInstance().getUnitById(hitData.targetId);
		Vector3 fireDir = childFirePoint.TransformDirection(Vector3.forward);
		
		MissleMove script=null;
		
		// DestroyImmediate strips whatever move component the pooled bomb last carried, so the
		// MissleMove added next is its only move logic.
		GameObject.DestroyImmediate(bomb.GetComponent<BaseMoveLogic>());
		
		if(script==null)
		{
			script=bomb.AddComponent<MissleMove>();
		}
		script.enabled=true;
		script._index=index;
		// Only the reporting missile gets bomeFinish as its callback. Its twin flies at the same
		// target with no callback.
		if(reportsHit)
		{
			script.setParam(targetUnit, targetUnit.hitPoint, bomeFinish, fireDir, 500f, true);
		}else{
			script.setParam(targetUnit, targetUnit.hitPoint, null, fireDir, 500f, true);
		}
		
		AudioSource sound=AudioManager.getInstance().getBattleSound(AudioManager.Type.rockcar);
	}
	
	void bomeFinish(BaseMoveLogic script)
	{
		Battle.TargetData hitData =_once.hitList[script._index];
		Unit targetUnit=script._targetUnit;
		targetUnit.hit(hitData,0,1);
		hitEffect(targetUnit);
		// The last hit or heal to land ends the attack, in whatever order they land.
		_landCount++;
		if(_landCount==_once.hitList.Length)
		{
			dofireEnd();
		}
	}
	
	void hitEffect(Unit targetUnit)
	{
		GameObject effectHit=_fightEffectManager.getBattleEffect(Battle.SkillEffectPool.Type.hit_rockcar).gameObject;
		effectHit.transform.position=targetUnit.rootPoint.position;
		effectHit.transform.rotation=targetUnit.rootPoint.rotation;
		// Stored so clearFireEffect can release it when the next attack begins.
		_fireEffectList[_fireEffectLength]=effectHit;
		_fireEffectLength++;
		if(targetUnit.isPlayerRole)
		{
			BattleControl.GetInstance().shakeCamera();
		}
	}
	
	IEnumerator cureEffect(Battle.TargetData hitData,Unit targetUnit,int index)
	{
		GameObject effectHit=_fightEffectManager.getBattleEffect(Battle.SkillEffectPool.Type.hit_cure).gameObject;
		effectHit.transform.position=targetUnit.rootPoint.position;
		effectHit.transform.rotation=targetUnit.rootPoint.rotation;
		_fireEffectList[_fireEffectLength]=effectHit;
		_fireEffectLength++;
		// The heal is applied 0.5 s after its effect appears.
		yield return new WaitForSeconds(0.5f);
		targetUnit.hit(hitData,0,1);
		// A heal counts as landed too, so either kind of entry can close the sequence.
		_landCount++;
		if(_landCount==_once.hitList.Length)
		{
			dofireEnd();
		}
	}
	
	void dofireEnd()
	{
		// The tracker later calls onMoveOut, which stops the rotor sound and starts the next
		// action after 0.5 s.
		tracker.setState(CopterMove.State.readyGo,isAttack,onMoveOut);
		_flyBackTime=0;
		state=UnitState.stand;
		clearTipEffect();
	}
	
	IEnumerator doNextFire()
	{
		yield return new WaitForSeconds(0.2f);
		int index=0;
		while(index<_once.hitList.Length)
		{
			Battle.TargetData hitData =_once.hitList[index];
			Unit targetUnit= BattleControl.GetInstance().getUnitById(hitData.targetId);
			// Entries on the other side get two missiles followed by a 0.2 s gap. Entries on this
			// unit's own side start cureEffect without waiting, so a run of heals begins in the
			// same frame.
			if(targetUnit.isAttack!=isAttack)
			{
				Transform fire1=firePoint;
				Transform fire2=firePoint;
				if(firePoint.childCount>=2)
				{
					fire1=firePoint.GetChild(0);
					fire2=firePoint.GetChild(1);
				}
				// Only the first of the pair reports, so each enemy entry adds exactly one landing
				// to _landCount.
				bomeEffect(index,fire1,true);
				bomeEffect(index,fire2,false);
				yield return new WaitForSeconds(0.2f);
			}else{
				StartCoroutine(cureEffect(hitData,targetUnit,index));
			}
			index++;
		}
	}
	
	protected override void onMove ()
	{
		gameObject.SetActive(true);
		sceneDir=BattleControl.GetInstance().battleDirections[BattleControl.GetInstance().fightIndex-1];
		if(!isAttack){
			sceneDir=-sceneDir;
		}
		// The entry flight starts 200 units back and passes no callback, unlike the 40-unit
		// approach in onPrepare.
		_transform.position=fireWaypoint.position-sceneDir.normalized*200;
		_transform.rotation=Quaternion.LookRotation(sceneDir);
		tracker.enabled=true;
		tracker.target=fireWaypoint;
		tracker.setState(CopterMove.State.enter,isAttack,null);
	}
	
}
