using UnityEngine;

namespace Race
{
	/// <summary>
	/// Receives the scene name as a string and returns nothing to the caller.
	/// </summary>
	public delegate void SceneLoadDelegate(string name);
}
