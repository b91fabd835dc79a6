/*
 * Plays a rocket-car unit that aims before it shoots. onFire only raises _isFighting, and onUpdate
 * then turns the launcher's rotation point each frame toward a fixed tilt. Within 0.5° of that
 * tilt it calls doFire, which flashes at the rear point, plays the sound and launches a rocket
 * along a parabola through ParaboleMove. On arrival, bomeFinish calls doHitEffect, which hides the
 * rocket, hits the target with the stored round and replays the impact effect.
 */
using UnityEngine;

public class TeamRockCar : TeamUnit
{
    private AudioSource soundFire = null;
    public Transform firePoint;
    Transform fireBackPoint;

    GameObject effectFire;
    GameObject effectBome;
    GameObject effectHit;

    /// <summary>
    /// Turn rate factor, multiplied by frame time and the global bomb speed scale in the aiming
    /// Lerp.
    /// </summary>
    float _turnSpeedRock = 5f;
    /// <summary>
    /// Serves as the launcher's aim tilt about z and as the pair of angles given to the parabola.
    /// </summary>
    float rotationDegree = 25f;
    Transform rotationpoint;

    public override void onLoad()
    {
        hitPoint = model.transform.Find("Root/HitPoint");
        firePoint = model.transform.Find("Root/Dummy001/houzuoli/RotationPoint01/RotationPoint/FirePoint");
        fireBackPoint = model.transform.Find("Root/Dummy001/houzuoli/RotationPoint01/RotationPoint/FirePoint_Back");
        rotationpoint = model.transform.Find("Root/Dummy001/houzuoli/RotationPoint01/RotationPoint");
        BloodPoint = model.transform.Find("Root/BloodPoint");

        if (firePoint != null && soundFire == null)
        {
            soundFire = firePoint.gameObject.AddComponent<AudioSource>();
            soundFire.clip = AudioClipManager.getInstance().soundHuoJianFire;
            soundFire.playOnAwake = false;
        }

        effectFire = Race.PrefabPool.GetInstance().GetPrefabClone("Effect/Battle/Fire/Fire_RocketGun_01");
        Race.Utilities.setLayerWithName(effectFire, "Tank", true);
        // The flash sits at the rear point for a back blast, while the rocket itself starts at
        // firePoint.
        effectFire.transform.position = fireBackPoint.position;
        effectFire.transform.rotation = fireBackPoint.rotation;
        effectFire.transform.parent = fireBackPoint;
        effectFire.SetActive(false);

        effectBome = Race.PrefabPool.GetInstance().GetPrefabClone("Effect/Battle/Missile/Missile_RocketGun_01");
        Race.Utilities.setLayerWithName(effectBome, "Tank", true);
        effectBome.SetActive(false);

        effectHit = Race.PrefabPool.GetInstance().GetPrefabClone("Effect/Battle/Hit/Hit_RocketGun_02");
        effectHit.transform.position = hitPoint.position;
        effectHit.transform.rotation = hitPoint.rotation;
        Race.Utilities.setLayerWithName(effectHit, "Tank", true);
        effectHit.SetActive(false);

        if (anim != null)
        { anim.Play(anim_run); }
    }

    protected override void onFire()
    {
        _isFighting = true;
    }
    protected override void onUpdate()
    {
        if (_isFighting)
        {
            Quaternion targetRotationTurn = Quaternion.Euler(0, 0, -rotationDegree);
            float angle = Quaternion.Angle(targetRotationTurn, rotationpoint.localRotation);
            // Each frame Lerp closes a fraction t = deltaTime × 5 × scale of the gap; at 0.02 s
            // and scale 1, t is 0.1, so 10% closes per frame. The 0.5° threshold ends the
            // approach, because Lerp alone only nears the target.
            if (angle > 0.5)
            {
                rotationpoint.localRotation = Quaternion.Lerp(rotationpoint.localRotation, targetRotationTurn, Time.deltaTime * _turnSpeedRock * Unit.bombFlySpeedScale);
            }
            else
            {
                doFire();
                // Cleared right after firing, so each onFire produces exactly one rocket.
                _isFighting = false;
            }
        }
    }

    protected override void doHitEffect()
    {
        effectBome.gameObject.SetActive(false);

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

    private void doFire()
    {
        effectFire.SetActive(false);
        effectFire.SetActive(true);

        if (soundFire != null)
        {
            soundFire.Stop();
            soundFire.Play();
        }
        bomeEffect(0);
    }

    private void bomeEffect(int index)
    {
        effectBome.SetActive(false);
        effectBome.SetActive(true);
        effectBome.transform.position = firePoint.position;
        effectBome.transform.rotation = firePoint.rotation;

        // The target's hit point is taken as a Vector3 value at launch, so the rocket flies to
        // where the target was then.
        Vector3 end = _targetUnit.hitPoint.position;

        ParaboleMove script = null;
        // Any mover left from the last shot is removed immediately, so only the new ParaboleMove
        // drives the pooled rocket.
        UnityEngine.Object.DestroyImmediate(effectBome.GetComponent<BaseMoveLogic>());

        if (script == null)
        {
            script = effectBome.AddComponent<ParaboleMove>();
        }
        script.enabled = true;
        script._index = index;
        // Rockets fly at 400, compared with 300 for the straight shells of the other units.
        script.setParam(null, end, bomeFinish, 400, effectBome.transform.position, -rotationDegree, rotationDegree);
    }
    void bomeFinish(BaseMoveLogic script)
    {
        doHitEffect();
    }

}
