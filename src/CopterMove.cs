using UnityEngine;

/// <summary>
/// Flies the copter it sits on: in to its target waypoint (enter, come), hovering there while it
/// fires (attack), and out along its heading (readyGo). The callback given with a state is called
/// once, on reaching the waypoint or when the copter has flown out.
/// </summary>
public class CopterMove : MonoBehaviour
{
	public enum State
	{
		enter,//入场
		come,//飞到开火点
		attack,//开火
		readyGo,//飞走
	}

	public delegate void CallBack();

	public Transform target;
	public State state;

	private float _speed = 40f;
	private float _flyOutDistance = 80f;

	private CallBack _callback;
	private float _flown;

	void Update()
	{
		// The speed setting of the battle scales the flight as it does the units' driving.
		float step = _speed * Unit.fightMoveSpeedScale * Time.deltaTime;
		if (state == State.readyGo)
		{
			// Out forward and climbing.
			transform.position += (transform.TransformDirection(Vector3.forward) + Vector3.up * 0.5f).normalized * step;
			_flown += step;
			if (_flown >= _flyOutDistance)
			{
				enabled = false;
				call();
			}
		}
		else
		{
			transform.position = Vector3.MoveTowards(transform.position, target.position, step);
			if (Vector3.Distance(transform.position, target.position) == 0)
			{
				call();
			}
		}
	}

	/// <summary>
	/// isAttack is the copter's side; its heading, set by the copter, already faces the right way.
	/// </summary>
	public void setState(State state, bool isAttack, CallBack callback)
	{
		this.state = state;
		_callback = callback;
		_flown = 0;
	}

	void call()
	{
		CallBack callback = _callback;
		_callback = null;
		if (callback != null)
		{
			callback();
		}
	}
}
