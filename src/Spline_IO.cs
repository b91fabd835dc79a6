/// <summary>
/// Three small enums for orientation, wrap and end-point modes, whose first members are each zero.
/// </summary>
public enum eOrientationMode
{
	NODE,
	TANGENT
}

public enum eWrapMode
{
	ONCE,
	LOOP
}

public enum eEndPointsMode
{
	AUTO,
	AUTOCLOSED,
	EXPLICIT
}
