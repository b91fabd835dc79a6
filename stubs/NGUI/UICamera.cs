// Stand-in for NGUI's UICamera: the UI event camera. There are no input devices, so the pointer
// is never over the UI; its delegate types are the ones the Lua delegate factory builds.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public delegate void OnScreenResize();
    public delegate void OnCustomInput();
    public delegate void OnSchemeChange();
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);
    public delegate void KeyCodeDelegate(GameObject go, KeyCode key);
    public delegate void MoveDelegate(Vector2 delta);
    public delegate bool GetKeyStateFunc(KeyCode key);
    public delegate float GetAxisFunc(string name);
    public delegate bool GetAnyKeyFunc();
    public delegate int GetTouchCountCallback();
    public delegate Touch GetTouchCallback(int index);

    public class Touch
    {
    }

    public static bool isOverUI
    {
        get { return false; }
    }
}
