/*
 * Runs a fixed emplacement with two fire modes, chosen by _once.skillId % 10. When the remainder
 * is zero, onUpdate tilts rotationpoint to -15° and doFire starts a coroutine that launches one
 * rocket per target from firePoint; the last rocket to land ends the action. Any other remainder
 * makes onFire call doFire2 at once, which launches a single shell from firePointMain that hits
 * every target. Separately, four gun effects set up by beginBunkerFight switch on and off on
 * random timers in onUpdate until clearBunker removes them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Race;
using Battle;

public class Bunker : Unit
{	
	private Transform firePoint;
	private Transform rotationpoint;
	private Transform firePointMain;
	private AudioSource soundFire;
	
	/// <summary>
	/// Rockets landed so far in the current volley. doFire resets it, and bomeFinish compares it
	/// with hitList.Length.
	/// </summary>
	private int _landCount;
	private float _turnSpeedRock = 5;
	private float rotationDegree = 15;
	
	protected Vector3 _sceneDir;
	protected Vector3 _scenePos;
	protected Vector3 _enemyPos;
	protected Vector3 _selfPos;
	protected Vector3 _sceneDirCross;
	
	/// <summary>
	/// Timer state for one of the four guns: state 0 is idle and 1 is firing, matching State. time
	/// is the length of the current phase and _curTime the seconds spent in it. A null effectFire
	/// means the gun is inactive, and onUpdate skips it.
	/// </summary>
	public class JiQiangControl
	{
		
		public enum State
		{
			idle,
			fire
		}
		
		public int state;
		public float time;
		
		public float _curTime;
		
		public Transform firePoint;
		
		public GameObject effectFire;
		
        public AudioSource sound;
	}
	
	
	private JiQiangControl[] controls;
	
	public override void onLoad()
	{
		controls = new JiQiangControl[4];
		for(int i=0; i< 4; i++)
		{
			controls[i] = new JiQiangControl();
			controls[i].state = 0;
			controls[i].time = 0;
			int index = i + 1;
			// Slot i reads the nodes numbered i + 1, so the four slots map to Dummy1 through
			// Dummy4.
			controls[i].firePoint = unitModel.Find ("Root/Dummy"+index+"/jiqiang"+index+"/FirePoint" + index);
		}
		anim = unitModel.gameObject.GetComponent<Animation>();
		rootPoint = unitModel.Find ("Root");
		hitPoint = unitModel.Find ("Root/HitPoint");
		firePoint = unitModel.Find ("Root/fupao1/fupao/FirePoint5");
		firePointMain = unitModel.Find ("Root/zhupao1/zhupao/FirePoint");
		rotationpoint = unitModel.Find ("Root/fupao1/fupao");
		BloodPoint = unitModel.Find ("Root/BloodPoint");
		
		// hitPoint, firePoint and BloodPoint fall back to the unit's own transform so later
		// position reads have a value. firePointMain has no fallback and gets its sound only when
		// found.
		if(hitPoint == null)
		{
			hitPoint = this._transform;
		}
		
		if(firePoint == null)
		{
			firePoint = this._transform;
		}
		if(BloodPoint == null)
		{
			BloodPoint = this._transform;
		}
		if(firePointMain != null)
		{
			soundFire = firePointMain.gameObject.AddComponent<AudioSource>();
			soundFire.clip = AudioClipManager.getInstance().soundPaoFire;
			soundFire.playOnAwake = false;
		}
	}
	
	protected override void onUpdate() {
		// Only the zero-remainder mode is driven from here; the other mode is started by onFire.
		if(state == UnitState.fire
			&& _once.skillId % 10 == 0)
		{	
			Quaternion targetRotation = Quaternion.Euler(0, 0, -rotationDegree);
			float angle = Quaternion.Angle(targetRotation, rotationpoint.localRotation);
			// At 60 fps with speed 5, about 8% of the remaining angle closes each frame, so the
			// lerp slows near the target and a 0.5° tolerance decides when to fire.
			if(angle > 0.5)
			{
				rotationpoint.localRotation = Quaternion.Lerp(rotationpoint.localRotation, targetRotation, Time.deltaTime * _turnSpeedRock);
			}else
			{
				doFire();
				// Leaving the fire state right away stops the next frame from starting another
				// volley while the coroutine is still launching.
				state = UnitState.stand;
			}
		}
		
		for(int i = 0; i < 4; i++)
		{
			JiQiangControl control = controls[i];
			if(control.effectFire != null)
			{
				if(control.state == 0)
				{
					// When the idle phase ends, the gun switches on for 4 or 5 seconds, since
					// Random.Range with int arguments excludes the maximum.
					if(control._curTime >= control.time)
					{
						control.state = 1;
						control.effectFire.SetActive(true);
						control.sound.Play();
						control.time = UnityEngine.Random.Range(4,6);
						control._curTime = 0;
					}else
					{
						control._curTime += Time.deltaTime;
					}
				}else if(control.state == 1)
				{
					// When the firing phase ends, the gun goes quiet for 3 or 4 seconds.
					if(control._curTime >= control.time)
					{
						control.state = 0;
						control.effectFire.SetActive(false);
						control.sound.Stop();
						control.time = UnityEngine.Random.Range(3,5);
						control._curTime = 0;
					}else
					{
						control._curTime += Time.deltaTime;
					}
				}
				
			}
		}
	
	}
	
    protected override void onMove()
    {
        anim.Play(anim_run);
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
	
	protected override void onFire()
	{
		// Remainder zero is handled by onUpdate once the launcher is aimed, so onFire starts only
		// main-gun shots.
		if(this._once.skillId % 10 != 0)
		{
			doFire2();
		}
	}
	
	/// <summary>
	/// Creates each gun's effect and looping sound once and keeps them across later calls. Every
	/// call restarts all four timers with an idle phase of 0 or 1 second, so each gun starts firing
	/// within about a second.
	/// </summary>
	public void beginBunkerFight()
	{
		//jiqiang
		for(int i = 0; i < 4; i++)
		{
			JiQiangControl control = controls[i];
			if(control.effectFire == null)
			{
				control.effectFire = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_boss_jiqiang_fire).gameObject;
				control.effectFire.transform.position = controls[i].firePoint.position;
				control.effectFire.transform.rotation = controls[i].firePoint.rotation;
				
				 AudioSource audioSourceFire =  control.effectFire.AddComponent<AudioSource>();
				audioSourceFire.clip = AudioClipManager.getInstance().soundJiQiang;
				audioSourceFire.loop = true;
				audioSourceFire.playOnAwake = false;
				audioSourceFire.volume = 0.2f;
				
				control.sound = audioSourceFire;
				// Effects start hidden, and onUpdate turns them on when the idle phase ends.
				control.effectFire.SetActive(false);
			}
			
			control.time = UnityEngine.Random.Range(0,2);
			control._curTime = 0;
			control.state = 0;
		}
	
	}
	
	/// <summary>
	/// Removes each gun's AudioSource, hides its effect and drops the reference. onUpdate then
	/// stops cycling that gun, and a later beginBunkerFight builds a fresh one.
	/// </summary>
	public void clearBunker()
	{
		for(int i = 0; i < 4; i++)
		{
			JiQiangControl control = controls[i];
			//clear
			if(control.effectFire != null)
			{
				GameObject.Destroy(control.sound);
				control.effectFire.SetActive(false);
				control.effectFire = null;
			}
		}
	}
	
	private void doFire()
	{
		clearFireEffect();
		// _landCount must be zero before anything launches, because bomeFinish ends the action
		// when the count reaches hitList.Length.
		_landCount = 0;
		StartCoroutine(doNextFire());
	}
	
	private void bomeEffect(int index)
	{
		
		TargetData hitData = _once.hitList[index];
		Transform bomb = _bombManager.getBattleBomb(BombManager.Type.rockcar);
		bomb.position = firePoint.position;
		bomb.rotation = firePoint.rotation;
		
		Unit unit = BattleControl.GetInstance().getUnitById(hitData.targetId);
		Vector3 ds = firePoint.TransformDirection(Vector3.forward).normalized;
		ParaboleMove mover = null;
		// A pooled bomb may still carry a mover from an earlier launch. DestroyImmediate removes
		// it within this frame, so the added ParaboleMove is the only BaseMoveLogic.
		GameObject.DestroyImmediate(bomb.gameObject.GetComponent<BaseMoveLogic>());
		if(mover == null)
		{
			mover = bomb.gameObject.AddComponent<ParaboleMove>();
		}

		mover.enabled = true;
		// The index travels with the mover, so bomeFinish can look up this rocket's TargetData
		// whichever rocket lands first.
		mover._index = index;
		// Each rocket aims at its own target's hitPoint position at launch time, and the unit is
		// handed to the mover; bomeFinish reads it back as _targetUnit.
		mover.setParam(unit, 	
			unit.hitPoint.position,
			new BaseMoveLogic.CallBack(this.bomeFinish), 400, bomb.position, -45, 45, true, true, true);
			
		AudioSource audioSourceFire = AudioManager.getInstance().getBattleSound(AudioManager.Type.rockcar);
	}
	
	
	private void bomeFinish(BaseMoveLogic script)
	{
       //hit
	    TargetData hitData = _once.hitList[script._index];
	    Unit target = script._targetUnit;
		target.hit(hitData, 0, 1);
		
		hitEffect(target);
		// Each landing sets stand, but the action ends only once the count below reaches the
		// number of targets.
		state = UnitState.stand;
		
		// The last shell to land ends the action, in whatever order the shells land.
		_landCount++;
		if(_landCount == _once.hitList.Length)
		{
			onFireEnd();
		    StartCoroutine(nextOnceWithDelay(1.0f));
		}
	}
	
	private void hitEffect(Unit targetUnit)
	{
		GameObject effect = _fightEffectManager.getBattleEffect(SkillEffectPool.Type.hit_rockcar).gameObject;
		// The impact effect is placed at the target's root, not at the hitPoint the rocket aimed
		// at.
		effect.transform.position = targetUnit.rootPoint.position;
		effect.transform.rotation = targetUnit.rootPoint.rotation;
  
        _fireEffectList[_fireEffectLength] = effect;
		_fireEffectLength++;   
	}
	
	/// <summary>
	/// Clears the death effect and the guns and sets the state to nothing without spawning a wreck;
	/// the body stays visible.
	/// </summary>
	private void deadEffect2()
	{
		if(effectDead != null)
		{
			GameObject.Destroy(effectDead);
			effectDead = null;
		}
		state = UnitState.nothing;
		setBodyVisible(true);
		clearBunker();
	}
	
	private void deadEffect()
	{
		if(effectDead != null)
		{
			GameObject.Destroy(effectDead);
			effectDead = null;
		}
		
		// The guns are cleared before the wreck spawns, so their effects and looping sounds stop
		// when the bunker dies.
		this.clearBunker();
		
		// With explosionPer reset to 0 the random roll never passes. Die_Tank_02 is therefore used
		// only when the state is already nothing, and Die_boss_2 otherwise.
		explosionPer = 0;
			
		
		GameObject prefab = null;
		
		if(UnityEngine.Random.Range(0, 100) < explosionPer || state == UnitState.nothing)
		{
			state = UnitState.nothing;
			   prefab = Singleton<PrefabPool>.Instance.GetPrefab("Effect/Battle/Die/Die_Tank_02");
		}else
		{
			   prefab = Singleton<PrefabPool>.Instance.GetPrefab("Effect/Battle/Die/Die_boss_2");
		}
		 
		effectDead = Instantiate(prefab) as GameObject;
		effectDead.transform.parent = _tankLayer.transform;
		effectDead.transform.position = _transform.position;
		effectDead.transform.rotation = _transform.rotation;
		
		if(this.state == UnitState.nothing)
		{
			// The int overload of Random.Range gives a whole-degree yaw from 0 to 359.
			effectDead.transform.rotation *=  Quaternion.Euler(new Vector3(0, UnityEngine.Random.Range(0, 360), 0));
		    
		}
		
		AudioSource soundDead =  effectDead.AddComponent<AudioSource>();
		soundDead.clip = AudioClipManager.getInstance().soundDead;
		soundDead.playOnAwake = false;
		soundDead.Play();
	}

	private IEnumerator doNextFire()
	{
		// The first rocket leaves after 0.5 s and the rest follow every 0.2 s; with three targets,
		// launches happen at 0.5, 0.7 and 0.9 s. With an empty hitList nothing is launched and no
		// landing callback runs.
		yield return new WaitForSeconds(0.5f);
		
		int index = 0;
		while(index < _once.hitList.Length)
		{
			bomeEffect(index);
			yield return new WaitForSeconds(0.2f);
			index++;
		}
	}
	
	private void doFire2()
	{
		clearFireEffect();
		
		
		Vector3 dir = BattleControl.GetInstance().battleDirections[BattleControl.GetInstance().fightIndex - 1];
		if(!isAttack)
		{
			dir =- dir;
		}
		_sceneDir = dir;
		_sceneDirCross = Vector3.Cross(_sceneDir, Vector3.up);
		if(!isAttack)
		{
			// Because dir was already reversed for the defender, negating the cross vector again
			// gives the defender the same _sceneDirCross as the attacker.
			_sceneDirCross =- _sceneDirCross;
		}
		Vector3 enemyPos = BattleControl.GetInstance().battleDefensePositions[BattleControl.GetInstance().fightIndex - 1];
		Vector3 selfPos = BattleControl.GetInstance().battleAttackPositions[BattleControl.GetInstance().fightIndex - 1];
		if(!isAttack)
		{
			enemyPos = BattleControl.GetInstance().battleAttackPositions[BattleControl.GetInstance().fightIndex - 1];
			selfPos = BattleControl.GetInstance().battleDefensePositions[BattleControl.GetInstance().fightIndex - 1];
		}
		
		// Even with a single target, the main-gun shell aims at the opposing side's fight
		// position, never at a particular unit.
		_enemyPos = enemyPos;
		_selfPos = selfPos;
		
		fireEffect2();
		
		BattleControl.GetInstance().shakeCamera();
		bomeEffect2();
	}
	
	private void fireEffect2()
	{
		GameObject flash = _fightEffectManager.getBattleEffect(SkillEffectPool.Type.fire_artillery).gameObject;
		flash.transform.position = firePointMain.position;
		flash.transform.rotation = firePointMain.rotation;
		flash.transform.parent = firePointMain;
  
		// Only the flash is recorded here; hitEffect2 adds the impact effect when the shell lands.
		_fireEffectList[_fireEffectLength] = flash;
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
	
	private void bomeEffect2()
	{
		Transform bomb = _bombManager.getBattleBomb(BombManager.Type.bigcannon);
		bomb.position = firePointMain.position;
		bomb.rotation = firePointMain.rotation;
		
		GameObject bombObject = bomb.gameObject;
		GameObject.DestroyImmediate(bombObject.GetComponent<BaseMoveLogic>());
		ParaboleMove mover = bombObject.AddComponent<ParaboleMove>();
		mover.enabled = true;
		mover.setParam(null, _enemyPos, new BaseMoveLogic.CallBack(this.bomeFinish2), 150,
			bombObject.transform.position, -rotationDegree, rotationDegree, false, false, true);
	}
	
	private void bomeFinish2(BaseMoveLogic script)
	{
		// One shell carries the whole main-gun action, so every TargetData is applied when it
		// lands and the action ends here without counting landings.
		for(int i = 0; i < _once.hitList.Length; i++)
		{
		    TargetData tdata = _once.hitList[i];
		    Unit target = BattleControl.GetInstance().getUnitById(tdata.targetId);
			target.hit(tdata, 0, 1);
		}
		hitEffect2(_enemyPos);
		state = UnitState.stand;
		
		onFireEnd();
		StartCoroutine(nextOnceWithDelay(1.0f));
	}
	
	private void hitEffect2(Vector3 position)
	{
		GameObject effect = _fightEffectManager.getFitSkill((int)SkillEffectPool.Type.fitfire_boss_hit).gameObject;
		effect.transform.position = position;
		effect.transform.rotation = Quaternion.identity;
  
		_fireEffectList[_fireEffectLength] = effect;
		_fireEffectLength++;    

        AudioSource audioSourceFire = AudioManager.getInstance().getBattleSound(AudioManager.Type.com_hit);
    }
	
}
