/// <summary>
/// Two orientations with implicit values: Portrait is 0 and LandScape is 1.
/// </summary>
public enum UniWebViewOrientation
{
	Portrait,
	LandScape
}
