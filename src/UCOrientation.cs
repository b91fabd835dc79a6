public enum UCOrientation
{
	/// <summary>
	/// PORTRAIT is 0, so a default-initialized field reads as PORTRAIT.
	/// </summary>
	PORTRAIT = 0,
	LANDSCAPE = 1
}
