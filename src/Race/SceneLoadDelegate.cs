/*
 * Delegate in the Race namespace that takes one string and returns nothing.
 */
using UnityEngine;

namespace Race
{
	public delegate void SceneLoadDelegate(string name);
}
