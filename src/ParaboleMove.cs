using System;
using UnityEngine;

/// <summary>
/// Lobs a shell on an arc from the start point to the end point, then calls back and either
/// recycles, destroys or parks it. The arc leaves at the barrel's raised angle and comes down at
/// the mirrored one.
/// </summary>
public class ParaboleMove : BaseMoveLogic
{
	CallBack _callback;			//回调函数

	// Read and written by Lua only.
	public bool _isEmptyObj;

	private Vector3 _startPosition;
	private Vector3 _controlPosition;
	private float _speed;
	private float _length;
	private float _t;
	private bool _isRotate;
	private bool _isAutoRemove;
	private float _spin;

	void Update()
	{
		// The arc is a quadratic Bezier curve (a parabola), walked at the shell speed along its
		// length; the speed setting of the battle scales it.
		_t += _speed * Unit.bombFlySpeedScale * Time.deltaTime / _length;
		if (_t < 1)
		{
			_transform.position = (1 - _t) * (1 - _t) * _startPosition + 2 * _t * (1 - _t) * _controlPosition + _t * _t * _endPosition;
			Vector3 tangent = (1 - _t) * (_controlPosition - _startPosition) + _t * (_endPosition - _controlPosition);
			// A rocket spins about its flight line.
			if (_isRotate)
			{
				_spin += 720f * Time.deltaTime;
			}
			_transform.rotation = Quaternion.LookRotation(tangent) * Quaternion.Euler(0, 0, _spin);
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
	/// beginDegree is the launch pitch (negative is up, as the barrels are raised) and endDegree
	/// the landing pitch. isRotate spins the shell (rockets); isRandom leans the arc sideways by a
	/// random angle between the two, so a volley fans out and still lands on its targets;
	/// isAutoRemove recycles or destroys the shell at the end, else it is parked there. Team
	/// units pass none of the three.
	/// </summary>
	public void setParam(Unit targetUnit, Vector3 endPosition, CallBack callback, float speed, Vector3 startPosition, float beginDegree, float endDegree, bool isRotate = false, bool isRandom = false, bool isAutoRemove = false)
	{
		_transform = transform;
		_targetUnit = targetUnit;
		_endPosition = endPosition;
		_callback = callback;
		_speed = speed;
		_startPosition = startPosition;
		_isRotate = isRotate;
		_isAutoRemove = isAutoRemove;
		_t = 0;
		_spin = 0;

		// The control point is where the launch line and the landing line meet, in the upright
		// plane through both ends. For ends at one height it sits above the middle.
		Vector3 flat = endPosition - startPosition;
		float height = flat.y;
		flat.y = 0;
		float tanUp = (float)Math.Tan(-beginDegree * Math.PI / 180);
		float tanDown = (float)Math.Tan(endDegree * Math.PI / 180);
		float x = (height + tanDown * flat.magnitude) / (tanUp + tanDown);
		Vector3 offset = flat.normalized * x + Vector3.up * (tanUp * x);
		if (isRandom)
		{
			// Turning the offset about the start-to-end line keeps both ends in place.
			Quaternion line = Quaternion.LookRotation(endPosition - startPosition);
			offset = line * Quaternion.Euler(0, 0, UnityEngine.Random.Range(beginDegree, endDegree)) * Quaternion.Inverse(line) * offset;
		}
		_controlPosition = startPosition + offset;
		// Close enough to the arc's length for timing: the mean of the chord and the control
		// polygon.
		_length = (offset.magnitude + Vector3.Distance(_controlPosition, endPosition) + Vector3.Distance(startPosition, endPosition)) / 2;
	}
}
