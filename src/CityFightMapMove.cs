using UnityEngine;

/// <summary>
/// The city fight map, scrolled in its own plane by drags the view passes on (NGUI drag events).
/// After a drag it slides on with the speed of the last drag and slows down; dealMoveTo glides it
/// to a place, moveImmediately puts it there at once.
/// </summary>
public class CityFightMapMove : MonoBehaviour
{
    // 松手后每秒剩下的速度比例
    private const float slideDamping = 0.05f;
    private const float moveToTime = 0.3f;

    private bool _isDraging = false;
    // 每秒的滑动速度
    private Vector3 _slideSpeed = Vector3.zero;

    private bool _isMoveTo = false;
    private Vector3 _moveToPos;
    private float _moveToSpeed;

    public void OnDragStart()
    {
        _isDraging = true;
        _isMoveTo = false;
        _slideSpeed = Vector3.zero;
    }

    public void OnDrag(Vector2 delta)
    {
        if (!_isDraging)
        {
            return;
        }
        dealMove(delta);
        if (Time.deltaTime > 0f)
        {
            _slideSpeed = new Vector3(delta.x, delta.y, 0) / Time.deltaTime;
        }
    }

    /// <summary>
    /// The finger came back over the map: the drag goes on.
    /// </summary>
    public void OnDragOver()
    {
        OnDragStart();
    }

    /// <summary>
    /// The finger left the map: the same as letting go.
    /// </summary>
    public void OnDragOut()
    {
        OnDragEnd();
    }

    public void OnDragEnd()
    {
        _isDraging = false;
    }

    /// <summary>
    /// Moves the map by delta.
    /// </summary>
    public void dealMove(Vector2 delta)
    {
        transform.localPosition = transform.localPosition + new Vector3(delta.x, delta.y, 0);
    }

    /// <summary>
    /// Puts the map at pos at once.
    /// </summary>
    public void moveImmediately(Vector2 pos)
    {
        _isMoveTo = false;
        _slideSpeed = Vector3.zero;
        transform.localPosition = new Vector3(pos.x, pos.y, transform.localPosition.z);
    }

    /// <summary>
    /// Glides the map to pos in moveToTime seconds.
    /// </summary>
    public void dealMoveTo(Vector3 pos)
    {
        _slideSpeed = Vector3.zero;
        _moveToPos = pos;
        _moveToSpeed = Vector3.Distance(transform.localPosition, pos) / moveToTime;
        _isMoveTo = true;
    }

    void Update()
    {
        if (_isMoveTo)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, _moveToPos, _moveToSpeed * Time.deltaTime);
            _isMoveTo = Vector3.Distance(transform.localPosition, _moveToPos) > 0f;
        }
        else if (!_isDraging && _slideSpeed.magnitude > 1f)
        {
            transform.localPosition = transform.localPosition + _slideSpeed * Time.deltaTime;
            _slideSpeed = _slideSpeed * (float)System.Math.Pow(slideDamping, Time.deltaTime);
        }
    }
}
