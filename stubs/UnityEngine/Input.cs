// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode: a machine with no input
// devices: nothing is pressed or touched and no axis moves.
namespace UnityEngine
{
    public sealed class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index)
        {
            return default(Touch);
        }

        public static bool GetKey(KeyCode key)
        {
            return false;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }

        public static float GetAxis(string axisName)
        {
            return 0f;
        }
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public enum TouchPhase
    {
        Began,
        Moved
    }

    /// <summary>
    /// These members take the numbers 0 to 3, unlike Unity's KeyCode, where Escape is 27, so stored
    /// or cast key numbers do not carry over.
    /// </summary>
    public enum KeyCode
    {
        Escape,
        F10,
        F12,
        Mouse0
    }
}
