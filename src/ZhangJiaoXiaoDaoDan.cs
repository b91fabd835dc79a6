/*
 * Plays a missile strike with a looping screen overlay. After 1.5 seconds it takes a screen_loop
 * element from the UI pool, resets its transform, and poses and animates the camera. 0.8 seconds
 * later targets are processed 0.2 seconds apart: each gets a pooled explosion at its hit point, a
 * hit and sound delayed 0.6 seconds, and an immediate bomb callback. After the last delayed hit
 * plus 1 second the camera is restored, the overlay is returned through destoryBattleNumber and
 * the unit advanced. 5 seconds later doEnd clears effects, calls the end callback and removes the
 * component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Battle;

public class ZhangJiaoXiaoDaoDan : SuperSkillBase
{
	public delegate void onBomb(int index, Vector3 position, Vector3 sceneDir);
	public delegate void onEnd();
	onBomb _callbackBomb;
	onEnd _callbackEnd;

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
		Transform screenLoop = Battle.UIPool.getInstance().getLod((int)UIPool.Type.screen_loop);
		if(screenLoop != null)
		{
			// The overlay's local position and scale are reset only when the pool returned one.
			screenLoop.localPosition = Vector3.zero;
			screenLoop.localScale = Vector3.one;
		}
		_scriptCamera.saveLookAt();
		_scriptRotate.enabled = false;
		_cameraBase.position = _cameraBasePos;
		_cameraBase.rotation = Quaternion.LookRotation(_cameraBaseDir);
		_anim.enabled = true;
		if(_unit.isAttack)
		{
			_anim.SetInteger("Int", 1051);
		}
		else
		{
			_anim.SetInteger("Int", 1052);
		}
		yield return new WaitForSeconds(0.8f);
		float hitDelay = 0.6f;
		int i = 0;
		while(i < _once.hitList.Length)
		{
			TargetData hitData = _once.hitList[i];
			Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
			// The hit and PlayDelayed share hitDelay, so damage and sound land together 0.6 s
			// after the effect appears.
			targetUnit.hitDelay(hitData, 0, 1, hitDelay);
			GameObject effectBomb = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_zhangjiao_xiaodaodan).gameObject;
			effectBomb.transform.position = targetUnit.skillHitPoint.position;
			effectBomb.transform.rotation = Quaternion.LookRotation(_sceneDir, Vector3.up);
			_superEffectList[_superEffectLength] = effectBomb;
			_superEffectLength ++;
			AudioSource soundHit = effectBomb.AddComponent<AudioSource>();
			soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
			soundHit.playOnAwake = false;
			soundHit.PlayDelayed(hitDelay);
			if(_callbackBomb != null)
			{
				_callbackBomb(i, targetUnit.skillHitPoint.position, _sceneDir);
			}
			yield return new WaitForSeconds(0.2f);
			i ++;
		}
		// This lets the last delayed hit land first, and the camera holds a further second before
		// it resets.
		yield return new WaitForSeconds(hitDelay);
		yield return new WaitForSeconds(1f);
		_anim.SetInteger("Int", 0);
		_anim.enabled = false;
		_cameraBase.localPosition = Vector3.zero;
		_cameraBase.localRotation = Quaternion.identity;
		_scriptCamera.resetLookDown();
		_scriptRotate.enabled = true;
		// The overlay is released in the same step as the camera reset, so it stays up for the
		// whole strike.
		Battle.UIPool.getInstance().destoryBattleNumber(screenLoop);
		_unit.nextOnce(0.1f);
		yield return new WaitForSeconds(5f);
		doEnd();
	}

	void doEnd(){
		clearSuperEffect();
		if(_callbackEnd != null)
		{
			_callbackEnd();
		}
		DestroyImmediate(this);
	}
}
