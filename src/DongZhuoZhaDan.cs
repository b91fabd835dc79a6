/*
 * Plays a five-bomb air strike. begin stores the caster, hit data and callbacks, computes the
 * scene vectors, then runs a plane fly-by alongside a schedule that starts one bomb coroutine
 * every 0.2 seconds. Each bomb drops a pooled explosion at a random point near the enemy, hits
 * every target in the hit list, shakes the camera and reports through the bomb callback. The first
 * bomb takes over the camera with an animator state. The last bomb restores the camera, advances
 * the unit and, 5 seconds later, ends the skill.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Battle;

public class DongZhuoZhaDan : SuperSkillBase
{
	public delegate void onBomb(int index, Vector3 position, Vector3 sceneDir);
	public delegate void onEnd();
		onBomb _callbackBomb;
		onEnd _callbackEnd;
	private int bombNumber = 5;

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
		// The plane and the bomb schedule run in parallel, and the plane is activated after 1
		// second.
		StartCoroutine(doFlyPlane(PlaneFly.Type.zhenfeng, 1f));
		StartCoroutine(doLogic());
	}

	IEnumerator doLogic()
	{
		int i = 0;
		while(i < bombNumber)
		{
			StartCoroutine(doHongZha(i));
			yield return new WaitForSeconds(0.2f);
			i ++;
		}
	}

	IEnumerator doHongZha(int bombIndex)
	{
		// Bomb i first acts at 1.5 + 0.2·i seconds after begin: bomb 0 at 1.5 s, bomb 4 at 2.3 s.
		yield return new WaitForSeconds(1.5f);
		if(bombIndex == 0)
		{
			_scriptCamera.saveLookAt();
			_scriptRotate.enabled = false;
			_cameraBase.position = _cameraBasePos;
			_cameraBase.rotation = Quaternion.LookRotation(_cameraBaseDir);
			_anim.enabled = true;
			if(_unit.isAttack)
			{
				_anim.SetInteger("Int", 1021);
			}
			else
			{
				_anim.SetInteger("Int", 1022);
			}
		}
		yield return new WaitForSeconds(0.9f);
		Vector3 position = _enemyPos;
		float range = 15f;
		// The offset is up to 15 units on each horizontal axis, so bombs land in a 30-by-30 square
		// centred on the enemy position.
		position += new Vector3(Random.Range(-range,range),0,Random.Range(-range,range));
		GameObject hongzhaEffect = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_dongzhuo_zhadan).gameObject;
		hongzhaEffect.transform.position = position;
		hongzhaEffect.transform.rotation = Quaternion.LookRotation(_sceneDir, Vector3.up);
		_superEffectList[_superEffectLength] = hongzhaEffect;
		_superEffectLength ++;
		yield return new WaitForSeconds(0.7f);
		for(int k = 0; k < _once.hitList.Length; k ++)
		{
			TargetData hitData = _once.hitList[k];
			Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
			// Each target is hit once per bomb, passing the bomb index out of 5, so every target
			// takes five hits over the strike.
			targetUnit.hit(hitData, bombIndex, bombNumber);
			// One AudioSource is added per target to the same pooled effect; clearSuperEffect
			// destroys them when the skill ends.
			AudioSource soundHit = hongzhaEffect.AddComponent<AudioSource>();
			soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
			soundHit.playOnAwake = false;
			soundHit.Play();
		}
		BattleControl.GetInstance().shakeCamera();
		if(_callbackBomb != null)
		{
			_callbackBomb(bombIndex, position, _sceneDir);
		}
		// Only bomb 4 restores the camera, because its timeline runs last, 0.8 s after bomb 0's.
		if(bombIndex == bombNumber - 1)
		{
			yield return new WaitForSeconds(1f);
			_anim.SetInteger("Int", 0);
			_anim.enabled = false;
			_cameraBase.localPosition = Vector3.zero;
			_cameraBase.localRotation = Quaternion.identity;
			_scriptCamera.resetLookDown();
			_scriptRotate.enabled = true;
			_unit.nextOnce(0.5f);
			yield return new WaitForSeconds(5f);
			doEnd();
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
}
