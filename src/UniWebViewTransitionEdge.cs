/// <summary>
/// Five edges numbered 0 to 4 by declaration order, with None as the zero default.
/// </summary>
public enum UniWebViewTransitionEdge
{
	None,
	Top,
	Left,
	Bottom,
	Right
}
