/*
 * Contract with a single parameterless Register method that each implementer provides.
 */
using UnityEngine;
using UnityEngine.U2D;

public interface ILuaWrap
{
	void Register();
}
