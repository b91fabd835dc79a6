using UnityEngine;

/// <summary>
/// Small battle helpers.
/// </summary>
public class BTools
{
	/// <summary>
	/// A random whole number from 0 up to max - 1; for example getRandomInt(100) gives 0..99.
	/// </summary>
	public static int getRandomInt(int max)
	{
		return Random.Range(0, max);
	}
}
