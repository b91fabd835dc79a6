public enum UniWebViewOrientation
{
	/// <summary>
	/// Portrait is 0 by declaration order, so it is the default value.
	/// </summary>
	Portrait,
	LandScape
}
