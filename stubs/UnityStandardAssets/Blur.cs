// Stand-in for Unity Standard Assets' Blur image effect (UnityStandardAssets.ImageEffects): a
// camera component keeping its settings; nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Blur : MonoBehaviour
    {
        public int iterations;
    }
}
