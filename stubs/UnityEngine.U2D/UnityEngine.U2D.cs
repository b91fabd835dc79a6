// Stand-in for UnityEngine.U2D: src/ILuaWrap.cs imports the namespace and uses nothing of it.
namespace UnityEngine.U2D
{
}
