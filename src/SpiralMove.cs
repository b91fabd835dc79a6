/*
 * Moves an object straight along _direction at _speed for the time it takes to cover the given
 * distance. When that time is up, it runs the callback and then returns the object to BombManager,
 * destroys it, or snaps it to the end point and stops.
 */
using UnityEngine;

public class SpiralMove : BaseMoveLogic
{

	CallBack _callback ;			//回调函数

	private float _time;
    public Vector3 _direction;
    private float _speed ;
    private float _r;
    private float _angle ;
    public bool isAutoRemove = true;
    private float totalTime = 2f;

    // Use this for initialization
    void Start()
    {

        _transform = transform;
        _time = 0;
        _r = 0;
        _angle = 0;
    }

    // Update is called once per frame
    void Update()
    {
        _time += Time.deltaTime;
        if (_time > totalTime)
        {
            if (_callback != null)
            {
                _callback(this);
            }
            //删除自身
            if (isAutoRemove)
            {
                // An object parented to BombManager is handed back to it instead of being
                // destroyed, and only this script is switched off.
                if (_transform.parent == BombManager.getInstance().transform)
                {
                    hideTrail();
					BombManager.getInstance ().destoryBattleBomb (_transform);
                    //销毁自身脚本
                    enabled = false;
				}
				else
				{
					GameObject.Destroy (gameObject);
				}
            }
            else
            {
                enabled = false;
                _transform.position = _endPosition;
            }
            return;
        }
		else
		{
			_transform.position += _direction * Time.deltaTime * _speed;
			_transform.rotation = Quaternion.LookRotation(_direction);
		}
	}


    public void setParam(Unit targetUnit,CallBack callback, float speed, float distance, Vector3 direction)
    {
        
        // e.g. distance 30 at speed 15 gives 2 s; a speed of 0 with a nonzero distance makes this
        // infinite, so the end branch is never reached.
        totalTime = distance / speed;
        _direction = direction;
        _speed = speed;
        _callback = callback;
        _targetUnit = targetUnit;
		_endPosition = transform.position+ direction.normalized*distance;
        _time = 0;

    }
}
