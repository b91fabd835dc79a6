// Part of the stand-in for the engine: the host (example/) and the tests send application
// messages (pause, focus) as the engine does, through MonoBehaviour.Broadcast.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("example")]
[assembly: InternalsVisibleTo("Tests")]
