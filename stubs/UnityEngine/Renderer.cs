// Stand-in for UnityEngine.Renderer, MeshRenderer and TrailRenderer: keep their materials,
// sorting and light-map settings; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material[] sharedMaterials { get; set; } = new Material[0];
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }
        // -1: not light-mapped.
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; }

        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { sharedMaterials = new Material[] { value }; }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class TrailRenderer : Renderer
    {
        public bool autodestruct { get; set; }

        public void Clear()
        {
        }
    }
}
