/*
 * Holds a Renderer and a Transform reference, both hidden in the Inspector.
 */
using UnityEngine;

public class T4MBillBObjSC : MonoBehaviour
{
    [HideInInspector]public Renderer Render;
    [HideInInspector]public Transform Transf;
}
