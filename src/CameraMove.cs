using UnityEngine;

/// <summary>
/// Sits on the battle camera: saves where the camera looks before a skill takes the shot over,
/// and brings it back to that view afterwards.
/// </summary>
public class CameraMove : MonoBehaviour
{
	private Vector3 _lookPosition;
	private Quaternion _lookRotation;

	void Awake()
	{
		saveLookAt();
	}

	/// <summary>
	/// Saves the camera's pose under its camera base.
	/// </summary>
	public void saveLookAt()
	{
		_lookPosition = transform.localPosition;
		_lookRotation = transform.localRotation;
	}

	/// <summary>
	/// Puts the camera back to the saved pose, looking down on the battle again.
	/// </summary>
	public void resetLookDown()
	{
		transform.localPosition = _lookPosition;
		transform.localRotation = _lookRotation;
	}
}
