// Stand-in for UnityEngine.Camera: a perspective pinhole camera on its transform, with its
// viewport rect on the Screen; nothing is rendered.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public delegate void CameraCallback(Camera cam);

        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float fieldOfView { get; set; } = 60f;

        /// <summary>
        /// Always a plain perspective projection from fieldOfView and the pixel rect; Unity uses
        /// the camera's projection matrix, which may be orthographic or set by hand.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Quaternion r = transform.rotation;
            Vector3 d = position - transform.position;
            float z = Vector3.Dot(d, r * Vector3.forward);
            float h = z * HalfViewHeight();
            Rect p = PixelRect();
            float x = Vector3.Dot(d, r * Vector3.right) / (h * p.width / p.height);
            float y = Vector3.Dot(d, r * Vector3.up) / h;
            return new Vector3(p.x + (x + 1) * 0.5f * p.width, p.y + (y + 1) * 0.5f * p.height, z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = position.z * HalfViewHeight();
            Rect p = PixelRect();
            float x = ((position.x - p.x) / p.width * 2 - 1) * h * p.width / p.height;
            float y = ((position.y - p.y) / p.height * 2 - 1) * h;
            return transform.position + transform.rotation * new Vector3(x, y, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = PixelRect();
            return new Vector3((position.x - p.x) / p.width, (position.y - p.y) / p.height, position.z);
        }

        // Half the view's height at distance 1.
        private float HalfViewHeight()
        {
            return (float)Math.Tan(fieldOfView * Math.PI / 360.0);
        }

        // The viewport rect, cut to the screen, in pixels.
        private Rect PixelRect()
        {
            float x0 = Mathf.Clamp01(rect.x), y0 = Mathf.Clamp01(rect.y);
            float x1 = Mathf.Clamp01(rect.x + rect.width), y1 = Mathf.Clamp01(rect.y + rect.height);
            return new Rect(x0 * Screen.width, y0 * Screen.height, (x1 - x0) * Screen.width, (y1 - y0) * Screen.height);
        }
    }
}
