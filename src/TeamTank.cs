/*
 * Tank version of TeamUnit. On load it finds attachment points inside the model and takes muzzle,
 * smoke, missile and hit effects from the prefab pool, all left inactive. A shot reaches onFire
 * through TeamUnit.fire: it restarts the sound and muzzle effects, plays the attack animation for
 * 0.3 seconds, and sends the missile toward _targetUnit with a freshly added LineMove. bomeFinish,
 * handed to that mover, calls doHitEffect, which damages the target and plays the hit effect at
 * the target's hit point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeamTank : TeamUnit
{
	private AudioSource soundFire;
	public Transform firePoint;
	public TeamTank()
	{

	}

	private GameObject effectFire;
	GameObject effectFireYan;
	GameObject effectBome;
	GameObject effectHit;
	public override void onLoad()
	{
        hitPoint = model.transform.Find("Root/HitPoint");
        firePoint = model.transform.Find("Root/dipan/houzuoli/RotationPoint/FirePoint");
        BloodPoint = model.transform.Find("Root/BloodPoint");

		// The soundFire check keeps a repeated onLoad from adding a second AudioSource.
		if(null != firePoint && null == soundFire)
		{
			soundFire = firePoint.gameObject.AddComponent<AudioSource>();
			soundFire.clip = AudioClipManager.getInstance().soundTankFire;
			soundFire.playOnAwake = false;
		}

		effectFire = Race.PrefabPool.GetInstance().GetPrefabClone("Effect/Battle/Fire/Fire_Tank_01");
		Race.Utilities.setLayerWithName(effectFire,"Tank",true);
		effectFire.transform.position = firePoint.position;
		effectFire.transform.rotation = firePoint.rotation;
		// Parenting to the fire point makes the muzzle effect follow it; the smoke below is placed
		// at the tank's position but left unparented.
		effectFire.transform.parent = firePoint;
		effectFire.SetActive(false);

		effectFireYan = Race.PrefabPool.GetInstance().GetPrefabClone("Effect/Battle/Fire/Common/Common_YanWu_01");
		Race.Utilities.setLayerWithName(effectFireYan,"Tank",true);
		effectFireYan.transform.position = _transform.position;
		effectFireYan.transform.rotation = _transform.rotation;
		effectFireYan.SetActive(false);

		effectBome = Race.PrefabPool.GetInstance().GetPrefabClone("Effect/Battle/Missile/Missile_Tank_01");
		Race.Utilities.setLayerWithName(effectBome,"Tank",true);
		effectBome.SetActive(false);

		effectHit  = Race.PrefabPool.GetInstance().GetPrefabClone("Effect/Battle/Hit/Hit_Tank_01");
		effectHit.transform.position = hitPoint.position;
		effectHit.transform.rotation = hitPoint.rotation;
		Race.Utilities.setLayerWithName(effectHit,"Tank",true);
		effectHit.SetActive(false);

		if(null != anim)
		{
			anim.Play(Unit.anim_run);
		}	

	}

	protected override void onFire()
	{
		if(null != soundFire){
			soundFire.Stop();
			// Stopping first makes every shot restart the clip from the beginning, even while the
			// previous one is still playing.
			soundFire.Play();
        }

		// Turning the effects off before on makes their enable-time behaviour run again on every
		// shot.
		effectFire.SetActive(false);
		effectFireYan.SetActive(false);
		effectFire.SetActive(true);
		effectFireYan.SetActive(true);

		StartCoroutine(doTankFire());

		bomeEffect(0);
	}

	private IEnumerator doTankFire(){
		if(null != anim)
		{
			anim.Play(Unit.anim_attack);
		}	
		yield return new WaitForSeconds(0.3f);

		if(null != anim)
		{
			anim.Play(Unit.anim_run);
		}	
	}

	protected override void onFireEnd(){

	}
	
	private void bomeEffect(int targetIndex){

		effectBome.SetActive(false);
		effectBome.SetActive(true);
		effectBome.transform.position = firePoint.position;
		effectBome.transform.rotation = firePoint.rotation;

		LineMove move = null;
		// DestroyImmediate removes the previous shot's mover now rather than at frame end, so only
		// the LineMove added below drives the missile.
		GameObject.DestroyImmediate(effectBome.GetComponent<BaseMoveLogic>());
		if(null == move)
		{
			move = effectBome.AddComponent<LineMove>();
		}
        move.enabled = true;
		move._index = targetIndex;
		// This requires _targetUnit to be set. The vector from muzzle to the target's hit point
		// aims the missile, and its length and unit direction go to the mover along with
		// bomeFinish.
		Vector3 dir = _targetUnit.hitPoint.position - effectBome.transform.position;
		effectBome.transform.rotation = Quaternion.LookRotation(dir,Vector3.up);
        move.setParam(null, bomeFinish, 300f, dir.magnitude, dir.normalized, false, false);
        move.isAutoRemove = false;
    }

	void bomeFinish(BaseMoveLogic script)
	{
		doHitEffect();		
	}

	protected override void doHitEffect()
	{
		effectBome.SetActive(false);

		// TeamUnit.hit subtracts hp and may kill the target or send it off the field.
		if(null != _targetUnit)
			_targetUnit.hit(_once);
		
		if(null != _targetUnit){

			effectHit.transform.position = _targetUnit.hitPoint.position;
			effectHit.transform.rotation = _targetUnit.hitPoint.rotation;
		}

		// With no target, the hit effect replays wherever it was last placed.
		effectHit.SetActive(false);
		effectHit.SetActive(true);

	}
}
