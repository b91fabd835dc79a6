/*
 * Runs an artillery unit's shot and impact visuals. It works like the armored car but takes its
 * muzzle from a deeper rotation chain and has no hit-point fallback. onLoad resolves the model's
 * points, adds a firing sound and prepares four pooled effects, all inactive. onFire plays sound,
 * flash and smoke, runs a 0.3 s attack animation, and sends a straight projectile to the target.
 * On arrival, bomeFinish hands off to doHitEffect, which hides the projectile, hits the target
 * with the stored round and replays the impact.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeamArtillery : TeamUnit
{
	private AudioSource soundFire = null;
	public Transform firePoint;
	
    /// <summary>
    /// Not read; the artillery fires without turning its barrel first.
    /// </summary>
    float rotationDegree = 15f;

	private GameObject effectFire;
	private GameObject effectFireYan;
	private GameObject effectBome;
	private GameObject effectHit;
	
	public override void onLoad()
    {
        hitPoint = model.transform.Find("Root/HitPoint");
        firePoint = model.transform.Find("Root/dipan/RotationPoint2/RotationPoint/FirePoint");
        BloodPoint = model.transform.Find("Root/BloodPoint");

        // If FirePoint is not found, soundFire stays null and onFire skips the sound.
        if (firePoint != null && soundFire == null)
        {
            soundFire = firePoint.gameObject.AddComponent<AudioSource>();
            soundFire.clip = AudioClipManager.getInstance().soundTankFire;
            soundFire.playOnAwake = false;
        }

        effectFire = Race.PrefabPool.GetInstance().GetPrefabClone("Effect/Battle/Fire/Fire_Tank_01");
        Race.Utilities.setLayerWithName(effectFire, "Tank", true);
        effectFire.transform.position = firePoint.position;
        effectFire.transform.rotation = firePoint.rotation;
        // Parenting the flash to the muzzle keeps it attached to the barrel if that transform
        // moves.
        effectFire.transform.parent = firePoint;
        effectFire.SetActive(false);

        effectFireYan = Race.PrefabPool.GetInstance().GetPrefabClone("Effect/Battle/Fire/Common/Common_YanWu_01");
        Race.Utilities.setLayerWithName(effectFireYan, "Tank", true);
        // The smoke is placed at the unit's own position at load time and is not parented, so it
        // stays where the unit was when loaded.
        effectFireYan.transform.position = _transform.position;
        effectFireYan.transform.rotation = _transform.rotation;
        effectFireYan.SetActive(false);

        effectBome = Race.PrefabPool.GetInstance().GetPrefabClone("Effect/Battle/Missile/Missile_Tank_01");
        Race.Utilities.setLayerWithName(effectBome, "Tank", true);
        effectBome.SetActive(false);

        effectHit = Race.PrefabPool.GetInstance().GetPrefabClone("Effect/Battle/Hit/Hit_Tank_01");
        effectHit.transform.position = hitPoint.position;
        effectHit.transform.rotation = hitPoint.rotation;
        Race.Utilities.setLayerWithName(effectHit, "Tank", true);
        // The impact effect starts at this unit's own hit point; doHitEffect moves it to the
        // target before each replay.
        effectHit.SetActive(false);

        if (anim != null)
        { anim.Play(anim_run); }
	}

    protected override void onFire()
    {
        if (soundFire != null)
        {
            soundFire.Stop();
            soundFire.Play();
        }

        // An off-then-on toggle restarts flash and smoke from their first frame even if the last
        // shot's effects are still playing.
        effectFire.SetActive(false);
        effectFireYan.SetActive(false);

        effectFire.SetActive(true);
        effectFireYan.SetActive(true);

        StartCoroutine(doTankFire());
        bomeEffect(0);
    }

    IEnumerator doTankFire()
    {
        if (anim != null)
        {
            anim.Play(anim_attack);
        }
        // After 0.3 s the animation returns to the run loop; firing does not wait for this.
        yield return new WaitForSeconds(0.3f);
        if (anim != null)
        { anim.Play(anim_run); }
    }
    protected override void onFireEnd()
    {

    }

    private void bomeEffect(int targetIndex)
    {
        effectBome.SetActive(false);
        effectBome.SetActive(true);
        effectBome.transform.position = firePoint.position;
        effectBome.transform.rotation = firePoint.rotation;

        LineMove script = null;
        // The old mover is removed at once so the pooled projectile never runs two move components
        // at the same time.
        UnityEngine.Object.DestroyImmediate(effectBome.GetComponent<BaseMoveLogic>());

        if (script == null)
        {
            script = effectBome.AddComponent<LineMove>();
        }
        script.enabled = true;
        script._index = targetIndex;

        // Direction and distance are measured from the projectile's start at the muzzle to the
        // target's hit point, then passed with speed 300 as a straight-line flight.
        Vector3 dir = _targetUnit.hitPoint.position - effectBome.transform.position;
        effectBome.transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
        script.setParam(null, bomeFinish, 300, dir.magnitude, dir.normalized, false);
        script.isAutoRemove = false;
    }

    /// <summary>
    /// Callback handed to LineMove.setParam; its script argument is ignored.
    /// </summary>
    void bomeFinish(BaseMoveLogic script)
    {
        doHitEffect();
    }


    protected override void doHitEffect()
    {
        effectBome.gameObject.SetActive(false);

        if (_targetUnit != null)
  		{
         _targetUnit.hit(_once);
  		}

        // The impact follows the target's hit point only when a target exists.
        if (_targetUnit != null)
        {
            effectHit.transform.position = _targetUnit.hitPoint.position;
            effectHit.transform.rotation = _targetUnit.hitPoint.rotation;
        }
        effectHit.SetActive(false);
        effectHit.SetActive(true);
    }
}
