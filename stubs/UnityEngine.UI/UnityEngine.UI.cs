// Stand-in for Unity UI (UnityEngine.UI): seven files import the namespace and use nothing of it.
namespace UnityEngine.UI
{
}
