/*
 * Draws one 100 by 50 immediate-mode GUI button at (280, 50) on every OnGUI pass.
 */
using UnityEngine;

public class AutoPointAndSize : MonoBehaviour
{

    void OnGUI()
    {
        GUI.Button(new Rect(280, 50, 100, 50), "ssssssssssss");


    }
}
