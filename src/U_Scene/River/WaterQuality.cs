/*
 * Quality levels are declared from high to low, with values rising from Low at 0 to High at 2.
 */
using UnityEngine;

namespace U_Scene.River
{
	public enum WaterQuality
	{
		High = 2,
		Medium = 1,
		Low = 0,
	}
}
