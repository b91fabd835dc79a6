/*
 * Plays a missile strike that differs from LuZhiDaoDan's only in its effect and timing. The camera
 * takes over after 1.5 seconds, and targets begin after 0.5 more. Each target in the hit list gets
 * a pooled explosion at its hit point and a hit and sound delayed 0.6 seconds, 0.2 seconds apart,
 * with the bomb callback fired at once. After the last delayed hit plus 0.6 seconds the camera is
 * restored and the unit advanced, and doEnd follows 5 seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Battle;

public class ZCXiaoDaoDan : SuperSkillBase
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
		yield return new WaitForSeconds(0.5f);
		float hitDelay = 0.6f;
		int i = 0;
		while(i < _once.hitList.Length)
		{
			TargetData hitData = _once.hitList[i];
			Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
			// The hit and PlayDelayed both use hitDelay, so damage and sound land together.
			targetUnit.hitDelay(hitData, 0, 1, hitDelay);
			GameObject effectBomb = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_zc_xiaodaodan).gameObject;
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
		// Waiting hitDelay lets the last target's delayed hit land before the camera resets. With
		// 2 targets that is 0.4 s of loop plus 0.6 s plus 0.6 s.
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
