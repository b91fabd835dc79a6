using UnityEngine;

/// <summary>
/// Sits beside an Animator whose clip has an attack event: the event calls onAttack, which hands
/// the object and the event's value to whoever listens (the port story freezes its ship and
/// camera there).
/// </summary>
public class JWDealAnimationAttack : MonoBehaviour {

	public delegate void OnAnimationAttack(GameObject go, float param);

	public OnAnimationAttack onAnimationAttack;

	// Called by the animation event.
	public void onAttack(float param)
	{
		if (onAnimationAttack != null)
		{
			onAnimationAttack(gameObject, param);
		}
	}
}
