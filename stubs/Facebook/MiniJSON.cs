// Stand-in for the Facebook SDK for Unity's Facebook.MiniJSON: the game only names it in a using.
namespace Facebook.MiniJSON
{
}
