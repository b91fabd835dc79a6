using UnityEngine;

/// <summary>
/// Parameters set in the inspector on an object, which scripts read and change.
/// </summary>
public class ParaSetting : MonoBehaviour
{
	public string StringPara;
	public float FloatPara;
	public bool BoolPara;
}
