// Stand-in for NGUI's UIPanel: the parent that groups widgets into draw calls; enabling it again
// is how the code makes it rebuild (nothing is drawn here).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public delegate void OnGeometryUpdated();
    public delegate void OnClippingMoved(UIPanel panel);
}
