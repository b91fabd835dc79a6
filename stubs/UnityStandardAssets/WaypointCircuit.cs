// Stand-in for Unity Standard Assets' WaypointCircuit (UnityStandardAssets.Utility), with this
// project's getDist: a closed route through its waypoints (straight legs, the last one back to the
// first), measured along the route from waypoint 0.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class WaypointCircuit : MonoBehaviour
    {
        public Transform[] Waypoints;

        /// <summary>The route's distance from waypoint 0 to waypoint index.</summary>
        public float getDist(int index)
        {
            float dist = 0f;
            for (int i = 0; i < index; i++)
            {
                dist += Vector3.Distance(Waypoints[i].position, Waypoints[i + 1].position);
            }
            return dist;
        }

        /// <summary>The length of the whole closed route.</summary>
        public float Length
        {
            get { return getDist(Waypoints.Length - 1) + Vector3.Distance(Waypoints[Waypoints.Length - 1].position, Waypoints[0].position); }
        }

        /// <summary>The point at that distance along the route, going round again past its end.</summary>
        public Vector3 GetRoutePosition(float dist)
        {
            float length = Length;
            dist = dist % length;
            if (dist < 0f)
            {
                dist += length;
            }
            for (int i = 0; i < Waypoints.Length; i++)
            {
                Vector3 from = Waypoints[i].position;
                Vector3 to = Waypoints[(i + 1) % Waypoints.Length].position;
                float leg = Vector3.Distance(from, to);
                if (dist <= leg && leg > 0f)
                {
                    return from + (to - from) * (dist / leg);
                }
                dist -= leg;
            }
            return Waypoints[0].position;
        }
    }
}
