// Stand-in for NGUI's UIProgressBar and UISlider: a bar keeping its value (0..1).
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public delegate void OnDragFinished();

    public float value;
}

public class UISlider : UIProgressBar
{
}
