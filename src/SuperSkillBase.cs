/*
 * Base component shared by the super skills. Awake caches the effect pool, bomb manager,
 * main-camera scripts and animator, and the plane script, and keeps the camera animator off until
 * a skill needs it. In begin, subclasses call initSceneParam to fix the battle direction and
 * positions for the caster's side. They register each pooled effect they show in _superEffectList,
 * so clearSuperEffect can hide them at the end. They call initSelectInfo and then selectHitUnit to
 * spread several hits across targets under a per-target quota. doFlyPlane sends the shared plane
 * over the enemy position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Battle;

public class SuperSkillBase : MonoBehaviour
{
	protected Unit _unit;
	protected OnceData _once;

	protected Vector3 _sceneDir;
	protected Vector3 _scenePos;
	protected Vector3 _enemyPos;
	protected Vector3 _selfPos;

	/// <summary>
	/// A horizontal vector perpendicular to the battle direction; initSceneParam gives it the same
	/// world value for either side.
	/// </summary>
	protected Vector3 _sceneDirCross;

	protected Vector3 _cameraBasePos;
	protected Vector3 _cameraBaseDir;

	/// <summary>
	/// The number of filled slots in _superEffectList; clearSuperEffect resets it to 0.
	/// </summary>
	protected int _superEffectLength;
	protected GameObject[] _superEffectList;

	protected SkillEffectPool _fightEffectManager;
	protected BombManager _bombManager;

	protected GameObject _mainCamera;
	protected CameraMove _scriptCamera;
	protected RotateCamera _scriptRotate;
	protected PlaneFly _planeScript;
	
	protected Animator _anim;
	protected Transform _cameraBase;

	void Awake()
	{
		// Each skill may register at most 30 effects between clears; LBJiSuZhaDan uses up to 22.
		_superEffectList = new GameObject[30];
		_superEffectLength = 0;
		_fightEffectManager = SkillEffectPool.getInstance();
		_bombManager = BombManager.getInstance();

		_mainCamera = BattleControl.GetInstance().mainCamera;
		_scriptCamera = _mainCamera.GetComponent<CameraMove>();
		_scriptRotate = _mainCamera.GetComponent<RotateCamera>();
		_anim = _mainCamera.GetComponent<Animator>();
		_anim.enabled = false;
		// Skills place and rotate this parent of the camera while the animator drives the camera
		// inside it.
		_cameraBase = _mainCamera.transform.parent;
		_planeScript = BattleControl.GetInstance()._planeScript;
	}

	protected void initSceneParam(Unit unit)
	{
		// fightIndex counts from 1, so fight 1 reads element 0 of every battle array.
		Vector3 dir = BattleControl.GetInstance().battleDirections[BattleControl.GetInstance().fightIndex - 1];
		if(!unit.isAttack)
		{
			dir = -dir;
		}
		_sceneDir = dir;
		_sceneDirCross = Vector3.Cross(_sceneDir, Vector3.up);
		// For the defender both the direction and its cross product are negated, so the cross
		// comes out as Cross(battleDirection, up) on either side.
		if(!unit.isAttack)
		{
			_sceneDirCross = -_sceneDirCross;
		}
		Vector3 enemyPos = BattleControl.GetInstance().battleDefensePositions[BattleControl.GetInstance().fightIndex - 1];
		Vector3 selfPos = BattleControl.GetInstance().battleAttackPositions[BattleControl.GetInstance().fightIndex - 1];
		if(!unit.isAttack)
		{
			enemyPos = BattleControl.GetInstance().battleAttackPositions[BattleControl.GetInstance().fightIndex - 1];
			selfPos = BattleControl.GetInstance().battleDefensePositions[BattleControl.GetInstance().fightIndex - 1];
		}
		_enemyPos = enemyPos;
		_selfPos = selfPos;
		_scenePos = BattleControl.GetInstance().battleCenterPositions[BattleControl.GetInstance().fightIndex - 1];
		// The camera base always uses the attack position and the unflipped direction, whichever
		// side casts.
		_cameraBasePos = BattleControl.GetInstance().battleAttackPositions[BattleControl.GetInstance().fightIndex - 1];
		_cameraBaseDir = BattleControl.GetInstance().battleDirections[BattleControl.GetInstance().fightIndex - 1];
	}

	public void clearSuperEffect()
	{
		// Effects come from a pool, so they are hidden for reuse, not destroyed. The hit sounds
		// added to them are destroyed, so none pile up on a reused effect.
		for(int i = 0; i < _superEffectLength; i ++)
		{
			GameObject effect = _superEffectList[i];
			if(effect != null)
			{
				effect.SetActive(false);
				foreach(AudioSource sound in effect.GetComponents<AudioSource>())
				{
					GameObject.Destroy(sound);
				}
			}
		}
		_superEffectLength = 0;
	}

	private int _selectCount = 0;
	protected Dictionary<int,int> _selectDic = new Dictionary<int, int>();
	protected int initSelectInfo(int totalNum)
	{
		// The quota uses integer division: 6 hits over 4 targets gives 1, and over 2 targets gives
		// 3.
		_selectCount = totalNum / _once.hitList.Length;
		_selectDic.Clear();
		return _selectCount;
	}

	/// <summary>
	/// Returns the hit-list index of the nearest found target whose count is below the quota, and
	/// counts one more hit for it. With a quota of 1 and two targets, the third call returns -1 and
	/// records nothing.
	/// </summary>
	protected int selectHitUnit(Vector3 hitPosition)
	{
		float nearestDistance = -1;
		int selectIndex = -1;
		for(int i = 0; i < _once.hitList.Length; i ++ )
		{
			TargetData hitData = _once.hitList[i];
			Unit targetUnit = BattleControl.GetInstance().getUnitById(hitData.targetId);
			// Targets that getUnitById does not turn up as a live Unity object are skipped.
			if(targetUnit)
			{
				int hitCount = 0;
				if(_selectDic.ContainsKey(i))
				{
					hitCount = _selectDic[i];
				}
				if(hitCount < _selectCount)
				{
					float distace  = Vector3.Distance(hitPosition, targetUnit._transform.position);
					// A negative nearestDistance means no candidate yet, so the first one qualifying
					// is always taken.
					if(nearestDistance < 0 || distace < nearestDistance)
					{
						nearestDistance = distace;
						selectIndex = i;
					}
				}
			}
		}
		if(selectIndex >= 0)
		{
			int hitCount = 0;
			if(_selectDic.ContainsKey(selectIndex))
			{
				hitCount = _selectDic[selectIndex];
			}
			_selectDic[selectIndex] = hitCount + 1;
		}
		return selectIndex;
	}

	/// <summary>
	/// After the delay, activates and sounds the shared plane, then 0.8 s later starts it over the
	/// enemy position. Because _sceneDir is already flipped for the defender, both branches pass
	/// -Cross(battleDirection, up).
	/// </summary>
	protected IEnumerator doFlyPlane(PlaneFly.Type type, float delay)
	{
		yield return new WaitForSeconds(delay);
		_planeScript.isRuning = false;
		_planeScript.gameObject.SetActive(true);
		_planeScript.playFlySound();
		yield return new WaitForSeconds(0.8f);
		if(_unit.isAttack)
		{
			Vector3 vDirection = Vector3.Cross(_sceneDir, Vector3.up);
			_planeScript.start(_enemyPos, _sceneDir, -vDirection, 150, type);
		}
		else
		{
			Vector3 vDirection = Vector3.Cross(_sceneDir, Vector3.up);
			_planeScript.start(_enemyPos, _sceneDir, vDirection, 150, type);
		}
		yield return null;
	}


}
