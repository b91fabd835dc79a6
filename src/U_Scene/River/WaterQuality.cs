using UnityEngine;

namespace U_Scene.River
{
	/// <summary>
	/// A larger value means higher quality; Low is 0 and is the default.
	/// </summary>
	public enum WaterQuality
	{
		High = 2,
		Medium = 1,
		Low = 0,
	}
}
