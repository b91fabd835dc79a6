// Stand-in for Unity Standard Assets' WaypointProgressTracker (UnityStandardAssets.Utility), with
// this project's BeginWithDist: each frame it follows this object's progress along the circuit
// and keeps target lookAhead further along the route, facing along it, for a driver to steer at.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class WaypointProgressTracker : MonoBehaviour
    {
        public WaypointCircuit circuit;
        public Transform target;
        public float lookAhead = 5f;

        private float progressDistance;

        /// <summary>Starts tracking again from that distance along the route.</summary>
        public void BeginWithDist(float dist)
        {
            progressDistance = dist;
            UpdateTarget();
        }

        private void Update()
        {
            if (circuit == null || target == null)
            {
                return;
            }
            // Once this object has passed the progress point, the progress moves up to it.
            Vector3 progressPoint = circuit.GetRoutePosition(progressDistance);
            Vector3 ahead = progressPoint - transform.position;
            if (Vector3.Dot(ahead, RouteDirection(progressDistance)) < 0f)
            {
                progressDistance += ahead.magnitude;
            }
            UpdateTarget();
        }

        private void UpdateTarget()
        {
            if (circuit == null || target == null)
            {
                return;
            }
            target.position = circuit.GetRoutePosition(progressDistance + lookAhead);
            Vector3 direction = RouteDirection(progressDistance + lookAhead);
            if (direction.magnitude > 0f)
            {
                target.rotation = Quaternion.LookRotation(direction, Vector3.up);
            }
        }

        private Vector3 RouteDirection(float dist)
        {
            return circuit.GetRoutePosition(dist + 0.1f) - circuit.GetRoutePosition(dist);
        }
    }
}
