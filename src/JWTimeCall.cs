using System.Collections;
using UnityEngine;
using Race;
using LuaInterface;

/// <summary>
/// Calls Lua back after a delay in game seconds, with the table it was given.
/// </summary>
public class JWTimeCall : MonoBehaviour
{
	public void addTimeCall(JWBroadcasrManager.LuaTableDelegate cb, float delay, LuaTable data)
	{
		StartCoroutine(timeCall(cb, delay, data));
	}

	private IEnumerator timeCall(JWBroadcasrManager.LuaTableDelegate cb, float delay, LuaTable data)
	{
		yield return new WaitForSeconds(delay);
		cb(data);
	}
}
