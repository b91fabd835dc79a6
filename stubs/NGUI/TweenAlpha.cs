// Stand-in for NGUI's TweenAlpha: a tween component the code only switches on and off.
using UnityEngine;

public class TweenAlpha : MonoBehaviour
{
}
