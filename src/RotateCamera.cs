/*
 * Orbits the camera around the ground point it looks at, driven by a mouse drag or a one-finger
 * touch drag. doLogicStart fixes the orbit base once: the start position, the centre where the
 * view ray meets y = 0, and the flat offset from that centre. Update then adds clamped yaw and
 * height changes, and calcCameraPos rebuilds the pose from that base. The base holds until
 * setEnable or a switch to state 1 clears _isStart.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour
{
    private Transform target;

    public float xSpeed = 250f;
    public float ySpeed = 120f;

    public bool isCanUpRotate = true;
    float maxOffset = 24f;

    float maxRotate = 45f;

    float upSpeed = 1.2f;
    float rotateSpeed = 0.5f;

    float _currentOffset = 0f;
    float _currentRotate = 0f;

    bool _isStart = false;
    Vector3 _startPos;
    Vector3 _startDir;
    Vector3 _centerPos;

    public Transform followTarget;

    /// <summary>
    /// switchCameraState toggles only the values 1 and 2 and leaves any other value unchanged.
    /// </summary>
    public int cameraState = 1;

    void Start()
    {
        target = transform;
        // The component starts disabled, so Update does nothing until setEnable(true) is called.
        setEnable(false);
    }

    public void switchCameraState()
    {
        if (cameraState == 1)
        {
            cameraState = 2;
        }
        else if (cameraState == 2)
        {
            cameraState = 1;
        }

        if (followTarget == null) return;

        if (cameraState == 1)
        {
            doLogicStart();
            // The orbit base is cleared after the snap to followTarget, so the next drag or switch
            // takes it from the snapped pose.
            transform.position = followTarget.position;
            transform.rotation = followTarget.rotation;
            _isStart = false;
            _currentRotate = 0f;
            _currentOffset = 0f;
        }
        else if (cameraState == 2)
        {
            doLogicStart();
            // State 2 jumps straight to both the yaw limit and the height limit.
            _currentRotate = maxRotate;
            _currentOffset = maxOffset;
            calcCameraPos();
        }
    }

    /**
     * 根据相机当前朝向，计算出地面的一个世界坐标点
     **/
    void doLogicStart()
    {
        if (_isStart == false)
        {
            _isStart = true;
            _startPos = target.position;
            _currentOffset = 0f;
            Vector3 lookDirection = target.TransformDirection(Vector3.forward);
            lookDirection = lookDirection.normalized;
            //以相机的位置为原点，寻找一个y为固定值的点
            float rate = -(target.position.y / lookDirection.y);
            // rate scales the unit view direction until it reaches y = 0; e.g. a camera at y 10
            // with direction y -0.5 gives rate 20, a point 20 units ahead.
            _centerPos = target.position + (lookDirection * rate);
            _startDir = _startPos - _centerPos;
            // The vertical part is dropped, so the orbit only turns around the vertical axis.
            _startDir.y = 0;
            _currentRotate = 0f;
        }
    }

    /**
     * 根据目标位置计算相机位置
     **/
    void calcCameraPos()
    {
        Quaternion rotateQua = Quaternion.Euler(new Vector3(0, _currentRotate, 0));
        // The rotated offset minus the original moves the camera from _startPos onto the circle
        // around _centerPos; e.g. _startDir (0,0,-10) at 90° rotates to (-10,0,0), so tmpDir is
        // (-10,0,10).
        Vector3 tmpDir = rotateQua * _startDir - _startDir;
        // A positive _currentOffset lowers the camera below its start height.
        target.position = _startPos + new Vector3(tmpDir.x, -_currentOffset, tmpDir.z);
        target.LookAt(_centerPos);
    }

    // Update is called once per frame
    void Update()
    {
        // Input is ignored while the pointer is over NGUI UI, so dragging on UI does not move the
        // camera.
        if (UICamera.isOverUI)
        {
            return;
        }
        bool canMouseDrag = false;
        bool canPan = false;


        if (Application.isMobilePlatform)
        {
            canPan = Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved;
        }
        else
        {
            canMouseDrag = Input.GetKey(KeyCode.Mouse0);
        }
        if (canMouseDrag || canPan)
        {
            doLogicStart();
            Vector2 deta = new Vector2(0, 0);

            if (canMouseDrag)
            {
                deta.x = Input.GetAxis("Mouse X");
                deta.y = Input.GetAxis("Mouse Y");
            }
            else if (canPan)
            {
                deta = Input.GetTouch(0).deltaPosition;
            }

            Vector2 orbit = deta;

            // e.g. a Mouse X of 1 gives 1*250*0.02 = 5, then 5*0.5 = 2.5 degrees of yaw this
            // frame, before the ±45 clamp.
            orbit.x = Input.GetAxis("Mouse X") * xSpeed * 0.02f;
            orbit.y = Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
            if (isCanUpRotate)
            {
                _currentOffset += orbit.y * upSpeed;
            }

            if (_currentOffset > maxOffset)
            {
                _currentOffset = maxOffset;
            }
            else if (_currentOffset < -maxOffset)
            {
                _currentOffset = -maxOffset;
            }

            _currentRotate += orbit.x * rotateSpeed;
            if (_currentRotate > maxRotate)
            {
                _currentRotate = maxRotate;
            }
            else if (_currentRotate < -maxRotate)
            {
                _currentRotate = -maxRotate;
            }
            calcCameraPos();

        }
    }

    public void setEnable(bool enable)
    {
        // Clearing _isStart makes the next drag rebuild the orbit base from the camera's current
        // pose.
        _isStart = false;
        this.enabled = enable;
    }
}
