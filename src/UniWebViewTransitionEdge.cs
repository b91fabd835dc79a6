public enum UniWebViewTransitionEdge
{
	/// <summary>
	/// None is 0, so an uninitialized edge field reads as None.
	/// </summary>
	None,
	Top,
	Left,
	Bottom,
	Right
}
