/*
 * Drives a unit that tilts its barrel and then fires one parabolic shell per action. While the
 * state is fire, onUpdate eases RotationPointUp toward a -15° tilt. Once the barrel is aimed and
 * cooled down, it calls doFire. doFire takes the aim point from BattleControl's per-fight arrays,
 * spawns the muzzle flash and smoke, shakes the camera and launches the shell from the bomb pool.
 * When the shell lands, bomeFinish hits every target in _once.hitList, places the impact effect,
 * ends the action and queues the next one after one second. In move state the barrel eases back to
 * level.
 */
using UnityEngine;
using Race;
using Battle;

public class BigCannon : Unit
{
	private Transform RotationPointUp;
	private Transform firePoint;
	private AudioSource soundFire;
	private GameObject effectLaser;
	
	private BombPath _bombPath = BombPath.parabole;
	private float _turnSpeedFire = 5;
	private float _cooldown	= 0.3f;
	private float _turnSpeedRock	= 2;
	private Transform _currentTarget;
	private int _targetIndex;
	/// <summary>
	/// Barrel tilt in degrees: the fire pose is -rotationDegree about local z, and both
	/// -rotationDegree and rotationDegree are also passed to the shell's mover.
	/// </summary>
	private float rotationDegree = 15;
	/// <summary>
	/// Seconds left before the next shot may leave. It counts down only while onUpdate is in the
	/// fire state and is refilled from _cooldown after each shot.
	/// </summary>
	private float _cooltime;
	
	protected Vector3 _sceneDir;
	protected Vector3 _scenePos;
	protected Vector3 _enemyPos;
	protected Vector3 _selfPos;
	protected Vector3 _sceneDirCross;
	
	public override void onLoad()
	{
		anim = unitModel.gameObject.GetComponent<Animation>();
		hitPoint = unitModel.Find ("Root/HitPoint");
		firePoint = unitModel.Find ("Root/dipan/RotationPoint2/Dummy1/RotationPoint/FirePoint");
		rootPoint = unitModel.Find ("Root");
		RotationPointUp = unitModel.Find ("Root/dipan/RotationPoint2/Dummy1/RotationPoint");
		BloodPoint = unitModel.Find ("Root/BloodPoint");
		
		
		// The looping move sound is attached only when the model has a Root node.
		if(rootPoint != null)
		{
			soundTankMove = rootPoint.gameObject.AddComponent<AudioSource>();
			soundTankMove.clip = AudioClipManager.getInstance().soundTankMove;
			soundTankMove.loop = true;
			soundTankMove.playOnAwake = false;
			soundTankMove.volume = 0.2f;
		}
		if(firePoint != null)
		{
			soundFire = firePoint.gameObject.AddComponent<AudioSource>();
			soundFire.clip = AudioClipManager.getInstance().soundPaoFire;
			soundFire.playOnAwake = false;
		}
		// Falls back to the unit's own transform so BloodPoint has a value even when the model
		// lacks that node.
		if(BloodPoint == null)
		{
			BloodPoint = this._transform;
		}
	}
	
	protected override void onUpdate() {
			
		if(state == UnitState.fire)
		{
			Quaternion targetRotation = Quaternion.Euler(0, 0, -rotationDegree);
			// Lerp moves the barrel a fraction of the remaining angle each frame. At 60 fps,
			// deltaTime × 2 is about 0.033, so roughly 3% of the gap closes per frame and the
			// approach slows near the target. That is why a 0.5° tolerance is tested instead of
			// exact equality.
			float angle = Quaternion.Angle(targetRotation, RotationPointUp.localRotation);
			// Firing needs both conditions: the cooldown has run out and the barrel is within 0.5°
			// of the fire pose.
			if(_cooltime>0 || angle > 0.5)
			{
				_cooltime-=Time.deltaTime;
				RotationPointUp.localRotation = Quaternion.Lerp(RotationPointUp.localRotation, targetRotation, Time.deltaTime * _turnSpeedRock);
			}else
			{
				doFire();
				_cooltime = _cooldown;
				// Leaving the fire state right after doFire stops the next frame from firing
				// again.
				state = UnitState.stand;
			}
			
		}else if(state == UnitState.move)
		{
			// During movement the barrel returns to level, and adjustment stops once it is within
			// 1°.
			Quaternion targetRotation = Quaternion.Euler(new Vector3(0, 0, 0));
			float angle2 = Quaternion.Angle(targetRotation, RotationPointUp.localRotation);
			if(angle2 > 1)
			{
				RotationPointUp.localRotation = Quaternion.Lerp(RotationPointUp.localRotation, targetRotation, Time.deltaTime * _turnSpeedRock);
			}
		}	
	}
	
    protected override void onMove()
    {
        anim.Play(anim_run);
    }
	
	protected override void onFire()
	{
		// Earlier effects are cleared when the action begins; the shot itself comes later from
		// onUpdate, once the barrel is aimed.
		clearFireEffect();
	}

    protected override void onHit()
    {
       
    }
	
	protected override void onDeath(UnitState state)
	{
		this.deadEffect();
    }

    protected override void onEnter()
    {

    }

    protected override void onRevive()
    {
		if(effectDead != null)
		{
			GameObject.Destroy(effectDead);
		}
	}
	
	private bool nextTarget()
	{
		if(_targetIndex >= _once.hitList.Length)
		{
			return false;
		}
		TargetData hitData = _once.hitList[_targetIndex];
		_currentTarget = BattleControl.GetInstance().getUnitById(hitData.targetId)._transform;
		_targetIndex ++;
		return true;
	}
	
	private void doFire()
	{
		// fightIndex is read as 1-based: fight 1 uses element 0 of each battle array.
		Vector3 dir = BattleControl.GetInstance().battleDirections[BattleControl.GetInstance().fightIndex - 1];
		
		if(!isAttack)
		{
			dir =- dir;
		}
		_sceneDir = dir;
		_sceneDirCross = Vector3.Cross(_sceneDir, Vector3.up);
		if(!isAttack)
		{
			// Because dir was already negated for the defender, this second negation gives the
			// defender the same cross vector as the attacker.
			_sceneDirCross =- _sceneDirCross;
		}
		
		Vector3 enemyPos = BattleControl.GetInstance().battleDefensePositions[BattleControl.GetInstance().fightIndex - 1];
		Vector3 selfPos = BattleControl.GetInstance().battleAttackPositions[BattleControl.GetInstance().fightIndex - 1];
		// Positions are swapped for the defender, so _enemyPos always holds the opposing side's
		// position and _selfPos this side's.
		if(!isAttack)
		{
			enemyPos = BattleControl.GetInstance().battleAttackPositions[BattleControl.GetInstance().fightIndex - 1];
			selfPos = BattleControl.GetInstance().battleDefensePositions[BattleControl.GetInstance().fightIndex - 1];
		}
		
		_enemyPos = enemyPos;
		_selfPos = selfPos;
		// With exactly one target the shell aims at that unit's actual position; with several it
		// lands on the opposing side's fight position.
		if(_once.hitList.Length == 1)
		{
			TargetData tdata = _once.hitList[0];
		    Unit target = BattleControl.GetInstance().getUnitById(tdata.targetId);
			_enemyPos = target._transform.position;
		}		
		fireEffect();
		
		BattleControl.GetInstance().shakeCamera();
		bomeEffect();
	}
	
	private void fireEffect()
	{
	   GameObject flash = _fightEffectManager.getBattleEffect(SkillEffectPool.Type.fire_artillery).gameObject;
		flash.transform.position = firePoint.position;
		flash.transform.rotation = firePoint.rotation;
		flash.transform.parent = firePoint;
  
		// Each spawned effect is appended to the shared _fireEffectList at _fireEffectLength. One
		// shot adds two entries here and one more on impact in hitEffect.
		_fireEffectList[_fireEffectLength] = flash;
		_fireEffectLength++;
		
		GameObject smoke = _fightEffectManager.getBattleEffect(SkillEffectPool.Type.common_yanwu).gameObject;
		smoke.transform.position = _transform.position;
		smoke.transform.rotation = _transform.rotation;
		
  
		_fireEffectList[_fireEffectLength] = smoke;
		_fireEffectLength++;
		
		if(anim != null)
		{
			anim.Play (Unit.anim_attack);
		}
		if(soundFire)
		{
			soundFire.Play();
		}
	}
	
	private void bomeEffect()
	{
		Transform bomb = _bombManager.getBattleBomb(BombManager.Type.bigcannon);
		bomb.position = firePoint.position;
		bomb.rotation = firePoint.rotation;
		
		GameObject bombObject = bomb.gameObject;
		// A pooled bomb may still carry a mover from an earlier launch. DestroyImmediate removes
		// it within this frame, so the new ParaboleMove is the only BaseMoveLogic on the object.
		GameObject.DestroyImmediate(bombObject.GetComponent<BaseMoveLogic>());
		ParaboleMove mover = bombObject.AddComponent<ParaboleMove>();
		mover.enabled = true;
		mover._index = _targetIndex -1 ;
		mover.setParam(null, _enemyPos, new BaseMoveLogic.CallBack(this.bomeFinish), 150,
			bombObject.transform.position, -rotationDegree, rotationDegree, false, false, true);
	}
	
	private void bomeFinish(BaseMoveLogic script)
	{
		// A single shell carries the whole action, so on landing every TargetData in hitList is
		// applied at once.
		for(int i = 0; i < _once.hitList.Length; i++)
		{
		    TargetData tdata = _once.hitList[i];
		    Unit target = BattleControl.GetInstance().getUnitById(tdata.targetId);
			target.hit(tdata, 0, 1);
		}
		hitEffect(_enemyPos);
		state = UnitState.stand;
		
		onFireEnd();
		StartCoroutine(nextOnceWithDelay(1.0f));
	}
	
	private void hitEffect(Vector3 position)
	{
		GameObject effect = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_boss_hit).gameObject;
		effect.transform.position = position;
		effect.transform.rotation = Quaternion.identity;
  
		_fireEffectList[_fireEffectLength] = effect;
		_fireEffectLength++;    

        AudioSource audioSourceFire = AudioManager.getInstance().getBattleSound(AudioManager.Type.com_hit);
    }
	
	private void deadEffect()
	{
		if(effectDead != null)
		{
			GameObject.Destroy(effectDead);
			effectDead = null;
		}
		// With explosionPer reset to 0 the random roll below never passes. Die_Tank_02 is
		// therefore chosen only when the state is already nothing, and Die_boss_1 otherwise.
		explosionPer = 0;
		
		GameObject prefab = null;
		
		if(UnityEngine.Random.Range(0, 100) < explosionPer || state == UnitState.nothing)
		{
			state = UnitState.nothing;
			   prefab = Singleton<PrefabPool>.Instance.GetPrefab("Effect/Battle/Die/Die_Tank_02");
		}else
		{
			   prefab = Singleton<PrefabPool>.Instance.GetPrefab("Effect/Battle/Die/Die_boss_1");
		}
		 
		effectDead = Instantiate(prefab) as GameObject;
		effectDead.transform.parent = _tankLayer.transform;
		effectDead.transform.position = _transform.position;
		effectDead.transform.rotation = _transform.rotation;
		
		if(this.state == UnitState.nothing)
		{
			// Random.Range with int arguments excludes the maximum, so the extra yaw is a whole
			// number from 0 to 359 degrees.
			effectDead.transform.rotation *=  Quaternion.Euler(new Vector3(0, UnityEngine.Random.Range(0, 360), 0));
		    
		}
		
		AudioSource soundDead =  effectDead.AddComponent<AudioSource>();
		soundDead.clip = AudioClipManager.getInstance().soundDead;
		soundDead.playOnAwake = false;
		soundDead.Play();
	}
}
