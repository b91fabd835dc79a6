// Stand-in for UnityEngine.Vector4: a plain 4D vector (mesh tangents).
namespace UnityEngine
{
    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;
    }
}
