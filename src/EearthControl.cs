/*
 * Turns the globe so a chosen longitude and latitude face the camera, while the clouds drift and
 * the camera eases between far and near. moveto only sets up the turn; Update carries it out over
 * one second and, in the frame it ends, fills effectPosition before calling rotationOverCallback,
 * so the callback can read it.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The globe of the world map. moveto turns it so that a longitude/latitude faces the camera,
/// then gives the surface point there in effectPosition and calls rotationOverCallback. The cloud
/// layer _yun drifts round it; isDragNear pulls the camera near, and doBlurEarth blurs the view.
/// </summary>
public class EearthControl : MonoBehaviour
{
    private const float rotateTime = 1f;
    private const float yunSpeed = 2f;
    private const float nearScale = 0.6f;
    private const float zoomTime = 0.5f;

    public Transform _yun;
    public Transform _transform;
    public Transform _camera;
    public bool isDragNear = false;
    public UIEventListener.VoidDelegate rotationOverCallback;
    public Vector3 effectPosition;

    private bool _isRotating = false;
    private float _rotateTime;
    private Quaternion _fromRotation;
    private Quaternion _toRotation;
    private Vector3 _targetDir;

    /// <summary>
    /// The camera's distance from the globe at Start, used as the far distance; the near one is
    /// nearScale of it.
    /// </summary>
    private float _farDistance;
    private float _zoom = 1f;

    void Awake()
    {
        if (_transform == null)
        {
            _transform = transform;
        }
    }

    void Start()
    {
        // Measured once, so the camera has to stand at its far distance when the scene starts.
        _farDistance = Vector3.Distance(_camera.position, _transform.position);
    }

    /// <summary>
    /// 根据经纬度旋转地球
    /// </summary>
    public void moveto(float lot, float lat)
    {
        // 经纬度(0, 0)在地球的-z方向, 东经向+x, 北纬向+y
        Quaternion local = Quaternion.Euler(lat, -lot, 0);
        _targetDir = local * new Vector3(0, 0, -1);
        Vector3 toCamera = (_camera.position - _transform.position).normalized;
        _fromRotation = _transform.rotation;
        // Inverse(local) brings the target direction back to -z, and LookRotation(-toCamera) sends
        // -z toward the camera, so this rotation turns _targetDir to face the camera exactly.
        _toRotation = Quaternion.LookRotation(-toCamera, Vector3.up) * Quaternion.Inverse(local);
        _rotateTime = 0f;
        _isRotating = true;
    }

    public void doBlurEarth(bool isBlur)
    {
        Blur blur = _camera.gameObject.GetComponent<Blur>();
        if (blur != null)
        {
            blur.enabled = isBlur;
        }
    }

    void Update()
    {
        if (_yun != null)
        {
            _yun.localRotation = Quaternion.Euler(0, yunSpeed * Time.deltaTime, 0) * _yun.localRotation;
        }

        float zoom = isDragNear ? nearScale : 1f;
        if (_zoom != zoom)
        {
            // Crosses the whole range from 1 to nearScale in zoomTime, 0.4 per 0.5 s; with a far
            // distance of 10 the camera settles at 6 when near.
            float step = (1f - nearScale) * Time.deltaTime / zoomTime;
            _zoom = _zoom < zoom ? System.Math.Min(_zoom + step, zoom) : System.Math.Max(_zoom - step, zoom);
            Vector3 dir = (_camera.position - _transform.position).normalized;
            _camera.position = _transform.position + dir * (_farDistance * _zoom);
        }

        if (_isRotating)
        {
            _rotateTime += Time.deltaTime;
            float t = Mathf.Clamp01(_rotateTime / rotateTime);
            _transform.rotation = Quaternion.Lerp(_fromRotation, _toRotation, t);
            if (t >= 1f)
            {
                _isRotating = false;
                // 地球半径: 球体模型半径0.5乘以缩放
                Vector3 point = Vector3.Scale(_targetDir * 0.5f, _transform.localScale);
                // The point lies half a unit along the target direction, scaled by the globe's
                // scale and turned by its new rotation.
                effectPosition = _transform.position + _transform.rotation * point;
                if (rotationOverCallback != null)
                {
                    rotationOverCallback(gameObject);
                }
            }
        }
    }
}
