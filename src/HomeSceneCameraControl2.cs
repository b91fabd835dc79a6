using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Camera of the home scene. It orbits the point it looks at (a drag while rotating is on), pans
/// that point over the ground within the move limits (a drag while moving is on), stands off by
/// scalePara times its distance, and glides to a new target in animDuration seconds.
/// onUpDate runs on every frame the camera moved, so that labels over the buildings can follow.
/// </summary>
public class HomeSceneCameraControl2 : MonoBehaviour
{
    public List<EventDelegate> onUpDate = new List<EventDelegate>();

    public Transform target;

    public float rotate_xSpeed = 250f;
    public float rotate_ySpeed = 120f;
    public float rotate_xMinLimit = -180f;
    public float rotate_xMaxLimit = 180f;
    public float rotate_yMinLimit = 10f;
    public float rotate_yMaxLimit = 80f;

    public float move_xSpeed = 0.5f;
    public float move_ySpeed = 0.5f;
    public float move_xMinLimit = -50f;
    public float move_xMaxLimit = 50f;
    public float move_zMinLimit = -50f;
    public float move_zMaxLimit = 50f;

    public float scalePara = 1f;
    public float animDuration = 0.5f;

    private bool _canRotate = true;
    private bool _canMove = false;

    // 相机围绕_focus, 水平角_x, 俯角_y, 距离_distance * _scale
    private Vector3 _focus;
    private float _x;
    private float _y;
    private float _distance;
    private float _scale = 1f;

    private Transform _target;
    private Vector3 _animFrom;
    private float _animTime = 0f;

    void Start()
    {
        changeModeEnd();
    }

    /// <summary>
    /// 切换模式结束: the camera was moved some other way (a mode change); the orbit is taken up again
    /// from where it now stands, around the target or else the ground point it looks at.
    /// </summary>
    public void changeModeEnd()
    {
        _target = target;
        _scale = scalePara;
        _animTime = animDuration;
        if (target != null)
        {
            _focus = target.position;
        }
        else
        {
            Vector3 forward = transform.TransformDirection(Vector3.forward);
            _focus = transform.position + forward * (-transform.position.y / forward.y);
        }
        Vector3 dir = transform.position - _focus;
        _distance = dir.magnitude / _scale;
        dir = dir.normalized;
        _y = (float)Math.Asin(dir.y) * Mathf.Rad2Deg;
        _x = (float)Math.Atan2(-dir.x, -dir.z) * Mathf.Rad2Deg;
    }

    public void cleanDelegateList()
    {
        onUpDate.Clear();
    }

    public void setCanRotate(bool canRotate)
    {
        _canRotate = canRotate;
    }

    public void setCanMove(bool canMove)
    {
        _canMove = canMove;
    }

    /// <summary>
    /// Switches the blur of the camera; false when the camera has none.
    /// </summary>
    public bool setBlurEnabled(bool enabled)
    {
        Blur blur = GetComponent<Blur>();
        if (blur == null)
        {
            return false;
        }
        blur.enabled = enabled;
        return true;
    }

    void Update()
    {
        bool moved = false;
        // A new target: glide over to it.
        if (target != _target)
        {
            _target = target;
            _animFrom = _focus;
            _animTime = 0f;
        }
        if (_target != null && _animTime < animDuration)
        {
            _animTime += Time.deltaTime;
            _focus = _animFrom + (_target.position - _animFrom) * Mathf.Clamp01(_animTime / animDuration);
            moved = true;
        }
        else if (dealInput())
        {
            moved = true;
        }

        if (_scale != scalePara)
        {
            float step = animDuration > 0f ? Time.deltaTime / animDuration : 1f;
            _scale = _scale < scalePara ? Math.Min(_scale + step, scalePara) : Math.Max(_scale - step, scalePara);
            moved = true;
        }

        if (moved)
        {
            Quaternion rotation = Quaternion.Euler(_y, _x, 0);
            transform.rotation = rotation;
            transform.position = _focus + rotation * new Vector3(0, 0, -_distance * _scale);
            EventDelegate.Execute(onUpDate);
        }
    }

    /// <summary>
    /// One finger or the left mouse button: rotates or pans by the drag of this frame.
    /// </summary>
    private bool dealInput()
    {
        // Drags over NGUI widgets must not move the camera.
        if (UICamera.isOverUI)
        {
            return false;
        }
        float dx = 0f;
        float dy = 0f;
        if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            dx = Input.GetTouch(0).deltaPosition.x * 0.1f;
            dy = Input.GetTouch(0).deltaPosition.y * 0.1f;
        }
        else if (Input.GetMouseButton(0))
        {
            dx = Input.GetAxis("Mouse X");
            dy = Input.GetAxis("Mouse Y");
        }
        if (dx == 0f && dy == 0f)
        {
            return false;
        }

        if (_canRotate)
        {
            _x = Mathf.Clamp(_x + dx * rotate_xSpeed * 0.02f, rotate_xMinLimit, rotate_xMaxLimit);
            _y = Mathf.Clamp(_y - dy * rotate_ySpeed * 0.02f, rotate_yMinLimit, rotate_yMaxLimit);
            return true;
        }
        if (_canMove)
        {
            // The ground follows the finger: a drag to the right moves the camera to the left.
            Vector3 move = Quaternion.Euler(0, _x, 0) * new Vector3(-dx * move_xSpeed, 0, -dy * move_ySpeed);
            _focus.x = Mathf.Clamp(_focus.x + move.x, move_xMinLimit, move_xMaxLimit);
            _focus.z = Mathf.Clamp(_focus.z + move.z, move_zMinLimit, move_zMaxLimit);
            return true;
        }
        return false;
    }
}
