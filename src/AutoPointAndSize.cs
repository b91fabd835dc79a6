using UnityEngine;

public class AutoPointAndSize : MonoBehaviour
{

    /// <summary>
    /// Draws a 100x50 button at x 280, y 50 in GUI pixels on every OnGUI pass.
    /// </summary>
    void OnGUI()
    {
        GUI.Button(new Rect(280, 50, 100, 50), "ssssssssssss");


    }
}
