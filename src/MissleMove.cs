using UnityEngine;

/// <summary>
/// Flies a missile out along its launch direction and bends it onto a moving target, then calls
/// back and either recycles, destroys or parks it.
/// </summary>
public class MissleMove : BaseMoveLogic
{
	CallBack _callback;			//回调函数

	private Transform _target;
	private Vector3 _startPosition;
	private Vector3 _controlPosition;
	private float _speed;
	private float _length;
	private float _t;
	private bool _isAutoRemove;

	void Update()
	{
		// A quadratic Bezier curve from the launcher, pulled along the launch direction, to where
		// the target is now; the curve follows the target as it moves.
		_endPosition = _target.position;
		_t += _speed * Unit.bombFlySpeedScale * Time.deltaTime / _length;
		if (_t < 1)
		{
			_transform.position = (1 - _t) * (1 - _t) * _startPosition + 2 * _t * (1 - _t) * _controlPosition + _t * _t * _endPosition;
			_transform.rotation = Quaternion.LookRotation((1 - _t) * (_controlPosition - _startPosition) + _t * (_endPosition - _controlPosition));
			return;
		}
		_transform.position = _endPosition;
		enabled = false;
		if (_callback != null)
		{
			_callback(this);
		}
		if (_isAutoRemove)
		{
			remove(false);
		}
	}

	/// <summary>
	/// The missile leaves along fireDir and flies at speed; isAutoRemove recycles or destroys it at
	/// the end, else it is parked there.
	/// </summary>
	public void setParam(Unit targetUnit, Transform target, CallBack callback, Vector3 fireDir, float speed, bool isAutoRemove)
	{
		_transform = transform;
		_targetUnit = targetUnit;
		_target = target;
		_callback = callback;
		_speed = speed;
		_isAutoRemove = isAutoRemove;
		_t = 0;
		_startPosition = _transform.position;
		_endPosition = target.position;
		float distance = Vector3.Distance(_startPosition, _endPosition);
		_controlPosition = _startPosition + fireDir.normalized * (distance / 2);
		_length = (distance / 2 + Vector3.Distance(_controlPosition, _endPosition) + distance) / 2;
	}
}
