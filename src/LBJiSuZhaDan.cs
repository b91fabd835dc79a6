/*
 * Plays one large bomb that splits into ten small ones. After 2.1 seconds a pooled bomb effect
 * appears above and behind the scene centre, and a FollowTarget on the camera tracks its
 * "PaoDan/Target" child while the camera animator runs. 1.5 seconds later the bomb is hidden and
 * the follower is removed. A burst effect appears and ten doSmallBomb coroutines fly small bombs
 * by LineMove to random points around the enemy, each spawning a blast on arrival. A second later
 * every target is hit once; the camera is then restored and the unit advanced, and doEnd runs 5
 * seconds after that.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Battle;

public class LBJiSuZhaDan : SuperSkillBase
{
	public delegate void onBomb(int index, Vector3 position, Vector3 sceneDir);
	public delegate void onEnd();
	onBomb _callbackBomb;
	onEnd _callbackEnd;

	/// <summary>
	/// Lives on the main camera only while the bomb falls; it is created in doLogic and destroyed
	/// before the explosion.
	/// </summary>
	FollowTarget _scriptFollow;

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
		yield return new WaitForSeconds(2.1f);
		float range = 15f;
		// Example: with the scene centre at the origin and direction (0,0,1), the bomb starts at
		// (0,50,-15).
		Vector3 position = _scenePos - _sceneDir.normalized * range + new Vector3(0, 50, 0);
		GameObject bombEffect = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_lb_jisuzhadan).gameObject;
		bombEffect.transform.position = position;
		bombEffect.transform.rotation = Quaternion.LookRotation(_sceneDir, Vector3.up);
		_superEffectList[_superEffectLength] = bombEffect;
		_superEffectLength ++;
		_scriptCamera.saveLookAt();
		Transform followTarget = bombEffect.transform.Find("PaoDan/Target");
		_scriptFollow = _scriptCamera.gameObject.AddComponent<FollowTarget>();
		_scriptFollow.target = followTarget;
		_scriptFollow.rotationDamping = 10f;
		_scriptFollow.heightDamping = 5f;
		_scriptRotate.enabled = false;
		_cameraBase.position = _cameraBasePos;
		_cameraBase.rotation = Quaternion.LookRotation(_cameraBaseDir);
		_anim.enabled = true;
		if(_unit.isAttack)
		{
			_anim.SetInteger("Int", 4011);
		}
		else
		{
			_anim.SetInteger("Int", 4012);
		}
		yield return new WaitForSeconds(1.5f);
		bombEffect.SetActive(false);
		// The follower is removed before the LookAt, which leaves the camera aimed at the enemy
		// position.
		DestroyImmediate(_scriptFollow);
		_scriptCamera.transform.LookAt(_enemyPos);
		GameObject baozhaEffect = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_lb_jisuzhadan_bao).gameObject;
		baozhaEffect.transform.position = position;
		_superEffectList[_superEffectLength] = baozhaEffect;
		_superEffectLength ++;
		BattleControl.GetInstance().shakeCamera();

		for(int i = 0; i < 10; i ++)
		{
			// All ten start from the burst point in the same frame; each waits its own random
			// delay before launching.
			StartCoroutine(doSmallBomb(position));
		}
		yield return new WaitForSeconds(1f);

		for(int i = 0; i < _once.hitList.Length; i ++)
		{
			TargetData hitData = _once.hitList[i];
			Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
			// Every target takes a single hit, index 0 of 1, after the small bombs have launched.
			targetUnit.hit(hitData, 0, 1);
			AudioSource soundHit = baozhaEffect.AddComponent<AudioSource>();
			soundHit.clip = AudioClipManager.getInstance().soundBombExplosion;
			soundHit.playOnAwake = false;
			soundHit.Play();
		}
		BattleControl.GetInstance().shakeCamera();
		if(_callbackBomb != null)
		{
			_callbackBomb(0, position, _sceneDir);
		}
		yield return new WaitForSeconds(1.2f);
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

	IEnumerator doSmallBomb(Vector3 beginPos)
	{
		// The float overload of Random.Range is used, so the delay falls between 0 and 0.2
		// seconds.
		yield return new WaitForSeconds(Random.Range(0,0.2f));
		float range = 15f;
		float angle = Random.Range(0, 360);
		// The angle is a whole number from 0 to 359 fed to Sin and Cos, and the radius is a float
		// from 0 to 15, so landing points lie within 15 units of the enemy position.
		Vector3 position = _enemyPos + new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle)) * Random.Range(0, range);
		Vector3 forword = position - beginPos;
		GameObject smallBombEffect = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_lb_jisuzhadan_xiao).gameObject;
		smallBombEffect.transform.position = beginPos;
		smallBombEffect.transform.rotation = Quaternion.LookRotation(forword);
		_superEffectList[_superEffectLength] = smallBombEffect;
		_superEffectLength ++;
		BaseMoveLogic baseScript = smallBombEffect.GetComponent<BaseMoveLogic>();
		// The pooled effect's own mover is removed and a LineMove is added, so the effect travels
		// straight from beginPos toward the chosen point.
		DestroyImmediate(baseScript);
		LineMove script = smallBombEffect.AddComponent<LineMove>();
		// onSmallBomeFinish is handed over as the callback, and the length and unit direction of
		// forword define the trip.
		script.setParam(null, onSmallBomeFinish, 100, forword.magnitude, forword.normalized, false, true);
		yield return null;
	}

	/// <summary>
	/// Places a small blast at the mover's end position and registers it, so doEnd hides it if it
	/// fires before the skill ends.
	/// </summary>
	void onSmallBomeFinish(BaseMoveLogic script)
	{
		GameObject smallBombEffect = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_lb_jisuzhadan_xiao_bao).gameObject;
		smallBombEffect.transform.position = script._endPosition;
		_superEffectList[_superEffectLength] = smallBombEffect;
		_superEffectLength ++;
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
