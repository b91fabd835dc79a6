using UnityEngine;

/// <summary>
/// Tells Lua when the app loses focus and when it has it back.
/// </summary>
public class NoticeAppStateChange : MonoBehaviour
{
	public delegate void callback();

	public callback onRecoverFocusCbk;
	public callback onLoseFocusCbk;

	void OnApplicationFocus(bool focusStatus)
	{
		callback cbk = focusStatus ? onRecoverFocusCbk : onLoseFocusCbk;
		if (cbk != null)
		{
			cbk();
		}
	}
}
