/*
 * Plays a missile strike in which each target in the hit list gets its own pooled explosion at its
 * hit point. After 1.5 seconds the camera is posed and animated. A second later targets are
 * processed 0.2 seconds apart: each gets a hit and an explosion sound delayed 0.6 seconds, while
 * the bomb callback gets the target index and point at once. After the last delayed hit plus 0.6
 * seconds the camera is restored and the unit advanced; 5 seconds later doEnd clears effects,
 * calls the end callback and removes the component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Battle;

public class LuZhiDaoDan : SuperSkillBase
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
		_scriptCamera.saveLookAt();
		_scriptRotate.enabled = false;
		_cameraBase.position = _cameraBasePos;
		_cameraBase.rotation = Quaternion.LookRotation(_cameraBaseDir);
		_anim.enabled = true;
		if(_unit.isAttack)
		{
			_anim.SetInteger("Int", 4021);
		}
		else
		{
			_anim.SetInteger("Int", 4022);
		}
		yield return new WaitForSeconds(1f);
		float hitDelay = 0.6f;
		int i = 0;
		while(i < _once.hitList.Length)
		{
			TargetData hitData = _once.hitList[i];
			Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
			// The hit and PlayDelayed share hitDelay, so damage and sound land together 0.6 s
			// after the effect appears.
			targetUnit.hitDelay(hitData, 0, 1, hitDelay);
			GameObject effectBomb = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_luzhi_dadaodan).gameObject;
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
		// This lets the last delayed hit land before the camera resets. With 3 targets the loop
		// takes 0.6 s, then 0.6 s here and 0.6 s more.
		yield return new WaitForSeconds(hitDelay);
		yield return new WaitForSeconds(0.6f);
		_anim.SetInteger("Int", 0);
		_anim.enabled = false;
		_cameraBase.localPosition = Vector3.zero;
		_cameraBase.localRotation = Quaternion.identity;
		_scriptCamera.resetLookDown();
		_scriptRotate.enabled = true;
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
