// Stand-in for NGUI's UIWidget: the base of the drawn widgets, keeping the material the code sets
// and reads (nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public delegate void OnDimensionsChanged();
    public delegate void OnPostFillCallback(UIWidget widget, int bufferOffset, BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols);
    public delegate bool HitCheck(Vector3 worldPos);

    [SerializeField] protected Material mMat;

    public virtual Material material
    {
        get { return mMat; }
        set { mMat = value; }
    }
}
