using UnityEngine;

/// <summary>
/// Put on the camera to follow a flying target: the camera turns to look at it and rises or
/// sinks to its height, each eased by its damping (higher is quicker).
/// </summary>
public class FollowTarget : MonoBehaviour
{
	public Transform target;
	public float rotationDamping;
	public float heightDamping;

	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		Vector3 position = transform.position;
		position.y += (target.position.y - position.y) * Mathf.Clamp01(heightDamping * Time.deltaTime);
		transform.position = position;
		Quaternion look = Quaternion.LookRotation(target.position - position);
		transform.rotation = Quaternion.Lerp(transform.rotation, look, Mathf.Clamp01(rotationDamping * Time.deltaTime));
	}
}
