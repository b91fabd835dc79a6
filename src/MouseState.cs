using UnityEngine;

// 鼠标状态 
public enum MouseState
{
	PRESS,		// 按下 
	LEAVE		// 离开 
}
