// Stand-in for NGUI's UIRoot: the UI's root with its design size.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualWidth = 1280;
    public int manualHeight = 720;
}
