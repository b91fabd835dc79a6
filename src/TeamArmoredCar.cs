/*
 * Drives an armored-car unit's firing and impact visuals in a team battle. onLoad finds the hit,
 * fire and blood points in the model and adds a firing sound. It also clones four pooled effects
 * (muzzle flash, smoke, projectile, impact) and leaves them inactive. onFire plays the sound,
 * restarts flash and smoke, plays the attack animation for 0.3 s through doTankFire, and launches
 * the projectile with bomeEffect. The projectile's LineMove calls bomeFinish on arrival, and
 * doHitEffect then hides it, applies the stored round to the target and replays the impact effect
 * there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeamArmoredCar : TeamUnit
{
    private AudioSource soundFire = null;
    public Transform firePoint;

    private GameObject effectFire;
    private GameObject effectFireYan;
    private GameObject effectBome;
    private GameObject effectHit;

    public override void onLoad()
    {
        hitPoint = model.transform.Find("Root/HitPoint");
        firePoint = model.transform.Find("Root/dipan/RotationPoint/FirePoint");
        BloodPoint = model.transform.Find("Root/BloodPoint");

        // Without a FirePoint in the model, the hit point serves as the muzzle, so the flash,
        // sound and projectile still get an anchor.
        if (firePoint == null)
        {
            firePoint = hitPoint;
        }

        // The null check keeps a repeated onLoad from stacking a second AudioSource on the same
        // muzzle object.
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
        // The flash is parented to the muzzle so it follows the barrel, while the smoke below is
        // only placed at the unit's own position.
        effectFire.transform.parent = firePoint;
        effectFire.SetActive(false);

        effectFireYan = Race.PrefabPool.GetInstance().GetPrefabClone("Effect/Battle/Fire/Common/Common_YanWu_01");
        Race.Utilities.setLayerWithName(effectFireYan, "Tank", true);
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
        effectHit.SetActive(false);

        if (anim != null)
        { 
            anim.Play(anim_run);
        }
    }

    protected override void onFire()
    {
        if (soundFire != null)
        {
            soundFire.Stop();
            soundFire.Play();
        }

        // Switching off before on restarts an effect that is still visible from the previous shot,
        // so every shot replays it from the beginning.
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
        // The attack clip gets 0.3 s before the unit drops back to its run loop; the projectile is
        // already in flight by then.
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
        // The reused projectile may still carry the mover from the last shot; destroying it
        // immediately leaves only the new LineMove to drive it.
        UnityEngine.Object.DestroyImmediate(effectBome.GetComponent<BaseMoveLogic>());

        if (script == null)
        {
            script = effectBome.AddComponent<LineMove>();
        }
        script.enabled = true;
        script._index = targetIndex;

        // Aim runs from the muzzle to the target's hit point: a muzzle at (0,1,0) and a target at
        // (10,1,0) give a distance of 10 along +x, passed to LineMove with speed 300.
        Vector3 dir = _targetUnit.hitPoint.position - effectBome.transform.position;
        effectBome.transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
        script.setParam(null, bomeFinish, 300, dir.magnitude, dir.normalized, false);
        script.isAutoRemove = false;
    }

    void bomeFinish(BaseMoveLogic script)
    {
        doHitEffect();
    }


    protected override void doHitEffect()
    {
        effectBome.gameObject.SetActive(false);

        // With no target, nothing is hit and the impact effect replays where it last stood.
        if (_targetUnit != null)
  		{
         _targetUnit.hit(_once);
  		}

        if (_targetUnit != null)
        {
            effectHit.transform.position = _targetUnit.hitPoint.position;
            effectHit.transform.rotation = _targetUnit.hitPoint.rotation;
        }
        effectHit.SetActive(false);
        effectHit.SetActive(true);
    }

}
