using UnityEngine;

/// <summary>
/// Flies a shell in a straight line for the given distance, then calls back and either recycles,
/// hides, destroys or parks it.
/// </summary>
public class LineMove : BaseMoveLogic
{
	CallBack _callback;			//回调函数

	public Vector3 _direction;
	public bool isAutoRemove = true;
	public int _hitIndex;

	private float _speed;
	private float _distance;
	private float _moved;
	private bool _isRotate;
	private bool _isHide;
	private float _spin;

	void Update()
	{
		// The speed setting of the battle scales every shell's flight.
		float step = _speed * Unit.bombFlySpeedScale * Time.deltaTime;
		if (_moved + step < _distance)
		{
			_moved += step;
			_transform.position += _direction * step;
			// A rocket spins about its flight line.
			if (_isRotate)
			{
				_spin += 720f * Time.deltaTime;
			}
			_transform.rotation = Quaternion.LookRotation(_direction) * Quaternion.Euler(0, 0, _spin);
			return;
		}
		// The last step lands exactly on the end point, so the callback sees the shell there.
		_transform.position = _endPosition;
		enabled = false;
		if (_callback != null)
		{
			_callback(this);
		}
		// A shell kept (isAutoRemove false) stays parked at the end point for its owner to reuse.
		if (isAutoRemove)
		{
			remove(_isHide);
		}
	}

	/// <summary>
	/// isRotate spins the shell about its line (rockets); isHide hides a pooled effect at the end
	/// instead of destroying it. Team units pass no isHide.
	/// </summary>
	public void setParam(Unit targetUnit, CallBack callback, float speed, float distance, Vector3 direction, bool isRotate, bool isHide = false)
	{
		_transform = transform;
		_targetUnit = targetUnit;
		_callback = callback;
		_speed = speed;
		_distance = distance;
		_direction = direction.normalized;
		_isRotate = isRotate;
		_isHide = isHide;
		_moved = 0;
		_spin = 0;
		_endPosition = _transform.position + _direction * distance;
	}
}
