using UnityEngine;
using UnityEngine.U2D;

public interface ILuaWrap
{
	/// <summary>
	/// Takes no arguments, so each implementer must supply its own registration target.
	/// </summary>
	void Register();
}
