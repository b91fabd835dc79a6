// Stand-in for the LINE SDK for Unity's namespaces LIne.UnitySdk and LIne.UnitySdk.Plugin: the
// game only names them in usings.
namespace LIne.UnitySdk
{
}

namespace LIne.UnitySdk.Plugin
{
}
