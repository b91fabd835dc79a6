namespace AnimationOrTween
{
	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, so an unset field means no enabling.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
