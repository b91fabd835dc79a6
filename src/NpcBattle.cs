// The project's namespace NpcBattle: the forest and port story scenes import it; nothing in this
// fragment is declared in it.
namespace NpcBattle
{
}
