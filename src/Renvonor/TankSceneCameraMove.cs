/*
 * Orbits the camera around a look-at point: a target state (look transform, height, angles,
 * distance) is set by the public calls, and startMove snapshots the current state as the start of
 * a glide. Update then calls place each frame, which interpolates from the snapshot to the target
 * and poses the camera; a zero duration jumps at once. Every new move replaces any pending
 * callback without calling it.
 */
using System;
using UnityEngine;

namespace Renvonor
{
    /// <summary>
    /// Camera of the tank scene. It orbits the point it looks at, above tankNode or above another
    /// part given by dealChangLookAtTrans, at the horizontal angle 角H and the vertical angle 角Z.
    /// Drags the view passes on turn it at once; the moveTo calls glide there in moveTime seconds.
    /// </summary>
    public class TankSceneCameraMove : MonoBehaviour
    {
        private const float moveTime = 0.5f;
        private const float dragSpeed = 0.3f;
        /// <summary>
        /// Vertical angle limits for drags, in degrees: 0 is level, 60 looks steeply down.
        /// </summary>
        private const float minJiaoZ = 0f;
        private const float maxJiaoZ = 60f;
        // 默认看向坦克节点上方的高度
        private const float normalLookAt = 1f;

        public Transform tankNode;

        /// <summary>
        /// Angles recorded by Start; moveToNormalPos returns to them but keeps the current distance
        /// and look target.
        /// </summary>
        private float _normalH;
        private float _normalZ;
        private bool _isDraging = false;

        // 目标状态, _lookTrans为空时看向tankNode
        private Transform _lookTrans;
        private float _lookHeight = normalLookAt;
        private float _jiaoH;
        private float _jiaoZ;
        private float _distance;

        // 当前状态, 移动中从_from*移向目标状态
        private float _curH;
        private float _curZ;
        private float _curDistance;
        private Vector3 _curLook;
        private float _fromH;
        private float _fromZ;
        private float _fromDistance;
        private Vector3 _fromLook;
        /// <summary>
        /// Update keeps calling place while _moveTime is below _moveDuration, so a duration of 0
        /// leaves the camera still after the first place.
        /// </summary>
        private float _moveTime = 0f;
        private float _moveDuration = 0f;
        private UIEventListener.VoidDelegate _callback;

        void Start()
        {
            // Recovers the angles from the editor pose: place puts the camera at look - d·forward
            // of Euler(Z, H, 0), so dir.y = sin Z and atan2(-dir.x, -dir.z) = H.
            _curLook = getLook();
            Vector3 dir = transform.position - _curLook;
            _curDistance = _distance = dir.magnitude;
            dir = dir.normalized;
            _curZ = _jiaoZ = _normalZ = (float)Math.Asin(dir.y) * Mathf.Rad2Deg;
            _curH = _jiaoH = _normalH = (float)Math.Atan2(-dir.x, -dir.z) * Mathf.Rad2Deg;
        }

        public void dealDragStart()
        {
            // 拖动时停在当前位置
            setCameraPos(_curH, _curZ);
            _isDraging = true;
        }

        public void dealDrag(Vector2 delta)
        {
            if (!_isDraging)
            {
                return;
            }
            // Drags add to the target angles; only the vertical one is clamped, the horizontal one
            // grows without wrapping.
            float z = _jiaoZ - delta.y * dragSpeed;
            setCameraPos(_jiaoH + delta.x * dragSpeed, z < minJiaoZ ? minJiaoZ : (z > maxJiaoZ ? maxJiaoZ : z));
        }

        public void dealDragEnd()
        {
            _isDraging = false;
        }

        public void setCameraPos(float jiaoH, float jiaoZ)
        {
            _jiaoH = jiaoH;
            _jiaoZ = jiaoZ;
            startMove(0f, null);
        }

        public void moveToPos(float jiaoH, float jiaoZ)
        {
            _jiaoH = jiaoH;
            _jiaoZ = jiaoZ;
            startMove(moveTime, null);
        }

        public void moveToNormalPos()
        {
            moveToPos(_normalH, _normalZ);
        }

        /// <summary>
        /// Glides the look-at point to height above what the camera looks at.
        /// </summary>
        public void moveToLookAt(float height)
        {
            _lookHeight = height;
            startMove(moveTime, null);
        }

        public void moveToNormalLookAt()
        {
            moveToLookAt(normalLookAt);
        }

        /// <summary>
        /// Glides over time seconds to look at trans (null: back to tankNode) from the angles jiaoH,
        /// jiaoZ at distance; then calls callback with the GameObject looked at.
        /// </summary>
        public void dealChangLookAtTrans(Transform trans, float jiaoH, float jiaoZ, float distance, float time, UIEventListener.VoidDelegate callback)
        {
            _lookTrans = trans;
            _jiaoH = jiaoH;
            _jiaoZ = jiaoZ;
            _distance = distance;
            startMove(time, callback);
        }

        public float getCurJiaoH()
        {
            return _curH;
        }

        public float getCurJiaoZ()
        {
            return _curZ;
        }

        private void startMove(float duration, UIEventListener.VoidDelegate callback)
        {
            // 水平角走近的一边
            _fromH = _jiaoH + ((_curH - _jiaoH) % 360f + 540f) % 360f - 180f;
            _fromZ = _curZ;
            _fromDistance = _curDistance;
            _fromLook = _curLook;
            _moveTime = 0f;
            _moveDuration = duration;
            _callback = callback;
            place();
        }

        void Update()
        {
            if (_moveTime < _moveDuration)
            {
                _moveTime += Time.deltaTime;
                place();
            }
        }

        private void place()
        {
            // Linear progress from 0 to 1; the final frame is clamped to 1 so the pose lands
            // exactly on the target.
            float t = _moveDuration > 0f ? Mathf.Clamp01(_moveTime / _moveDuration) : 1f;
            _curH = _fromH + (_jiaoH - _fromH) * t;
            _curZ = _fromZ + (_jiaoZ - _fromZ) * t;
            _curDistance = _fromDistance + (_distance - _fromDistance) * t;
            // getLook is read again each frame, so a moving look target is followed while gliding,
            // but not after the glide ends.
            _curLook = _fromLook + (getLook() - _fromLook) * t;
            Quaternion rotation = Quaternion.Euler(_curZ, _curH, 0);
            transform.rotation = rotation;
            transform.position = _curLook + rotation * new Vector3(0, 0, -_curDistance);
            if (t >= 1f && _callback != null)
            {
                // Cleared before the call, so a callback that starts another move keeps its own
                // new callback.
                UIEventListener.VoidDelegate callback = _callback;
                _callback = null;
                callback(lookTrans().gameObject);
            }
        }

        private Transform lookTrans()
        {
            return _lookTrans != null ? _lookTrans : tankNode;
        }

        private Vector3 getLook()
        {
            return lookTrans().position + Vector3.up * _lookHeight;
        }
    }
}
