// Stand-in for the HDR glow image-effect script: a camera component that StoryBombControl only
// looks up; nothing is rendered.
using UnityEngine;

public class HDRGlow : MonoBehaviour
{
}
