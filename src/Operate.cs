/// <summary>
/// The mode the drawing tools run in.
/// </summary>
public static class Operate
{
	public static RUN_MODE mode;
}
