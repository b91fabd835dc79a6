/*
 * Moves a transform straight ahead toward m_Target each frame until it is close to a chosen
 * waypoint of a WaypointCircuit, then fires a callback once. Move must be called first: it stores
 * the circuit, end index, speed and callback and sets isMoving. With a non-negative start index,
 * it also points the WaypointProgressTracker at that waypoint's distance. It then places the
 * object one unit behind that waypoint, facing the next one. m_Target is read but never assigned
 * here.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class TankMoveAI : MonoBehaviour
{
    private WaypointProgressTracker m_Tracker;
    public WaypointCircuit m_Waypoint;
    private Transform _transform;
    private int startIndex;
    private onReach callback;
    private bool isMoving;
    public Transform m_Target;
    private Vector3 basePosition;
    /// <summary>
    /// Defaults used until Move replaces them: end waypoint 12 and 10 units per second.
    /// </summary>
    private int endIndex = 12;
    private float speed = 10f;

    private void Awake()
    {
        this._transform = base.transform;
        this.m_Tracker = base.GetComponent<WaypointProgressTracker>();
        this.basePosition = base.transform.position;
    }

    private void Update()
    {
        if (!this.isMoving)
        {
            return;
        }
        if (this.m_Target == null)
        {
            return;
        }
        Vector3 toTarget = this.m_Target.position - this._transform.position;
        if (toTarget.magnitude == 0f)
        {
            return;
        }
        // A target behind the object, where the dot product with forward is negative, skips the
        // frame, so the object halts instead of turning around.
        if (Vector3.Dot(toTarget, this._transform.TransformVector(Vector3.forward)) < 0f)
        {
            return;
        }
        base.transform.rotation = Quaternion.LookRotation(toTarget, Vector3.up);
        float deltaTime = Time.deltaTime;
        // The clamp caps one step at speed times 0.05, for example 0.5 units at speed 10, however
        // long the frame took.
        if (deltaTime > 0.05f)
        {
            deltaTime = 0.05f;
        }
        this._transform.position = this._transform.position + (this._transform.TransformDirection(Vector3.forward).normalized * this.speed * deltaTime);
        float distance = Vector3.Distance(this._transform.position, this.m_Waypoint.Waypoints[this.endIndex].position);
        float forwardDot = Vector3.Dot(this._transform.TransformDirection(Vector3.forward), this.m_Waypoint.Waypoints[this.endIndex].position - base.transform.position);
        // Arrival is within 1 unit, or within 5 units once the end waypoint is behind. At distance
        // 3 with forwardDot -2 it arrives; with forwardDot 2 it keeps going.
        if (distance >= 1f && (distance >= 5f || forwardDot >= 0f))
        {
            return;
        }
        if (this.callback != null)
        {
            this.callback();
        }
        // Clearing the flag stops later frames, so the callback runs once per Move.
        this.isMoving = false;
    }

    public void Move(int startIndex, int endIndex, WaypointCircuit waypoint, float speed, onReach callback)
    {
        this.m_Waypoint = waypoint;
        this.startIndex = startIndex;
        this.endIndex = endIndex;
        this.speed = speed;
        this.isMoving = true;
        this.callback = callback;
        // A negative start index keeps the current position and tracker state; only the move
        // settings change.
        if (startIndex < 0)
        {
            return;
        }
        this.m_Tracker.circuit = waypoint;
        this.m_Tracker.BeginWithDist(waypoint.getDist(startIndex));
        // startIndex + 1 must exist in Waypoints; this vector gives the initial heading.
        Vector3 startDirection = this.m_Waypoint.Waypoints[this.startIndex + 1].position - this.m_Waypoint.Waypoints[this.startIndex].position;
        base.transform.position = this.m_Waypoint.Waypoints[this.startIndex].position + (startDirection.normalized * -1f);
        base.transform.rotation = Quaternion.LookRotation(startDirection, Vector3.up);
    }

    /// <summary>
    /// The callback takes no arguments and returns nothing.
    /// </summary>
    public delegate void onReach();
}
