namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		/// <summary>
		/// Toggle is 0, between Reverse (-1) and Forward (1), so the sign gives the direction.
		/// </summary>
		Toggle = 0,
		Forward = 1,
	}
}
