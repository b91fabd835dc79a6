/// <summary>
/// Two orientations with explicit values: PORTRAIT is 0 and LANDSCAPE is 1.
/// </summary>
public enum UCOrientation
{
	PORTRAIT = 0,
	LANDSCAPE = 1
}
