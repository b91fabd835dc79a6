using UnityEngine;

/// <summary>
/// A floating battle number from UIPool: restart shows _text on its label over the target as the
/// fight camera sees it, floats it up and hands it back to the pool. Buff texts stay longer.
/// </summary>
public class NodeFightDamageNum : MonoBehaviour
{
	public enum TextType
	{
		Normal,//伤害数字
		Buff,//状态文字
	}

	public Camera _fightCamera;
	public Transform _targetTransform;
	public string _text;
	public TextType _type;

	private float _time;
	private float _showTime;

	void Update()
	{
		_time += Time.deltaTime;
		if (_time >= _showTime)
		{
			enabled = false;
			Battle.UIPool.getInstance().destoryBattleNumber(transform);
			return;
		}
		if (_targetTransform == null)
		{
			return;
		}
		// The UI root counts in screen pixels from the middle of the screen; the number rises
		// 60 pixels a second above the target.
		Vector3 screen = _fightCamera.WorldToScreenPoint(_targetTransform.position);
		transform.localPosition = new Vector3(screen.x - Screen.width / 2, screen.y - Screen.height / 2 + 60 * _time, 0);
	}

	public void restart()
	{
		gameObject.GetComponentsInChildren<UILabel>()[0].text = _text;
		_time = 0;
		_showTime = _type == TextType.Buff ? 1.5f : 1f;
		enabled = true;
	}
}
