/*
 * Declares a string-to-object dictionary type that adds only an empty constructor.
 */
using System.Collections.Generic;

public class SDKParams : Dictionary<string, object>
{
	public SDKParams()
	{
	}
}
