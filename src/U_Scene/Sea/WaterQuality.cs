/*
 * Same three levels and values as the river enum, in a separate namespace.
 */
using UnityEngine;

namespace U_Scene.Sea
{
	public enum WaterQuality
	{
		High = 2,
		Medium = 1,
		Low = 0,
	}
}
