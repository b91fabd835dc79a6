using System.Collections.Generic;

/// <summary>
/// A plain Dictionary&lt;string, object&gt;, so keys compare ordinally and case-sensitively.
/// </summary>
public class SDKParams : Dictionary<string, object>
{
	public SDKParams()
	{
	}
}
