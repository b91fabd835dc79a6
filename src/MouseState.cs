using UnityEngine;

// 鼠标状态 
public enum MouseState
{
	/// <summary>
	/// PRESS is 0 and LEAVE is 1, following declaration order.
	/// </summary>
	PRESS,		// 按下 
	LEAVE		// 离开 
}
