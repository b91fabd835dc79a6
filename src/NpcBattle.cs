// The NpcBattle namespace, imported by the forest and port story scenes; it declares nothing.
namespace NpcBattle
{
}
