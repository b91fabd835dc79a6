using UnityEngine;

/// <summary>
/// Both references are hidden from the Inspector; nothing in this class assigns them.
/// </summary>
public class T4MBillBObjSC : MonoBehaviour
{
    [HideInInspector]public Renderer Render;
    [HideInInspector]public Transform Transf;
}
