using UnityEngine;

namespace U_Scene.Sea
{
	/// <summary>
	/// Same values as U_Scene.River.WaterQuality, but a separate type, so converting between them
	/// needs a cast.
	/// </summary>
	public enum WaterQuality
	{
		High = 2,
		Medium = 1,
		Low = 0,
	}
}
