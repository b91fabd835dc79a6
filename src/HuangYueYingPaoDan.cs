/*
 * Plays a six-shell barrage in which each shell hits at most one target. After 1.5 seconds doLogic
 * takes over the camera, then 0.8 seconds later it sets per-target hit quotas and starts one shell
 * coroutine every 0.1 seconds. Each shell places a pooled effect at a random point near the enemy.
 * 0.3 seconds later it asks selectHitUnit for the nearest target still under its quota, hits that
 * target, then plays the explosion and reports the shell. Two seconds after the loop, the camera
 * is restored and the unit advanced; 5 seconds later doEnd clears effects, calls the end callback
 * and removes the component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Battle;

public class HuangYueYingPaoDan : SuperSkillBase
{
	public delegate void onBomb(int index, Vector3 position, Vector3 sceneDir);
	public delegate void onEnd();
	onBomb _callbackBomb;
	onEnd _callbackEnd;
	private int bombNumber = 6;
	private int _selectCount = 1;

	void Start()
	{

	}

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
		yield return new WaitForSeconds(1.5f);
		_scriptCamera.saveLookAt();
		_scriptRotate.enabled = false;
		_cameraBase.position = _cameraBasePos;
		_cameraBase.rotation = Quaternion.LookRotation(_cameraBaseDir);
		_anim.enabled = true;
		if(_unit.isAttack)
		{
			_anim.SetInteger("Int", 4061);
		}
		else
		{
			_anim.SetInteger("Int", 4062);
		}
		yield return new WaitForSeconds(0.8f);
		// The quota is 6 divided by the hit-list size in integer division: 2 targets get 3 shells
		// each, while 4 targets get 1 each and leave two shells with no target.
		_selectCount = initSelectInfo(bombNumber);
		int i = 0;
		while(i < bombNumber)
		{
			StartCoroutine(doHongZha(i));
			yield return new WaitForSeconds(0.1f);
			i ++;
		}
		// The last shell starts 0.5 s after the first and hits 0.3 s later, so every hit has
		// landed before this wait ends.
		yield return new WaitForSeconds(2f);
		_anim.SetInteger("Int", 0);
		_anim.enabled = false;
		_cameraBase.localPosition = Vector3.zero;
		_cameraBase.localRotation = Quaternion.identity;
		_scriptCamera.resetLookDown();
		_scriptRotate.enabled = true;
		_unit.nextOnce(0.2f);
		yield return new WaitForSeconds(5f);
		doEnd();
	}

	IEnumerator doHongZha(int bombIndex)
	{
		Vector3 position = _enemyPos;
		float range = 15f;
		position += new Vector3(Random.Range(-range,range),0,Random.Range(-range,range));
		GameObject hongzhaEffect = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_huangyueying_paodan).gameObject;
		hongzhaEffect.transform.rotation = Quaternion.LookRotation(_sceneDir);
		hongzhaEffect.transform.position = position;
		_superEffectList[_superEffectLength] = hongzhaEffect;
		_superEffectLength ++;
		yield return new WaitForSeconds(0.3f);
		// This is -1 when every found target has used its quota; the shell still sounds, shakes
		// the camera and reports, but hits no one.
		int selectIndex = selectHitUnit(position);
		if(selectIndex >= 0)
		{
			TargetData hitData = _once.hitList[selectIndex];
			Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
			// The dictionary already counts this shell, so subtracting 1 gives a zero-based hit
			// index; with a quota of 3, a target's shells pass 0, 1, then 2.
			targetUnit.hit(hitData, _selectDic[selectIndex] - 1, _selectCount);
		}
		AudioSource soundHit = hongzhaEffect.AddComponent<AudioSource>();
		soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
		soundHit.playOnAwake = false;
		soundHit.Play();
		BattleControl.GetInstance().shakeCamera();
		if(_callbackBomb != null)
		{
			_callbackBomb(bombIndex, position, _sceneDir);
		}
	}
	
	void doEnd()
	{
		clearSuperEffect();
		if(_callbackEnd != null)
		{
			_callbackEnd();
		}
		DestroyImmediate(this);
	}

	/// <summary>
	/// Flies the shared plane 1.8 seconds after starting, from the opponent's battle position.
	/// Because the defender's direction is already negated, both branches pass the same side
	/// vector, -Cross(battleDirection, up).
	/// </summary>
	IEnumerator doFlyEffect(PlaneFly.Type type)
	{
		yield return new WaitForSeconds(1f);
		_planeScript.playFlySound();
		yield return new WaitForSeconds(0.8f);
		Vector3 position = BattleControl.GetInstance().battleDefensePositions[BattleControl.GetInstance().fightIndex - 1];
		if(!_unit.isAttack)
		{
			position = BattleControl.GetInstance().battleAttackPositions[BattleControl.GetInstance().fightIndex - 1];
		}
		Vector3 direction = BattleControl.GetInstance().battleDirections[BattleControl.GetInstance().fightIndex - 1];
		if(!_unit.isAttack)
		{
			direction = -direction;
		}
		if(_unit.isAttack)
		{
			Vector3 vDirection = Vector3.Cross(direction, Vector3.up);
			_planeScript.start(position, direction, -vDirection, 150, type);
		}
		else
		{
			Vector3 vDirection = Vector3.Cross(direction, Vector3.up);
			_planeScript.start(position, direction, vDirection, 150, type);
		}
		yield return null;
	}
}
