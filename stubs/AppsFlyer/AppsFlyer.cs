// Stand-in for the AppsFlyer Unity plugin's AppsFlyer: there is no attribution service here, so
// each call is logged with its values.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AppsFlyer
{
	public static void setAppsFlyerKey(string key)
	{
		Debug.Log("AppsFlyer.setAppsFlyerKey " + key);
	}

	public static void setAppID(string appleAppId)
	{
		Debug.Log("AppsFlyer.setAppID " + appleAppId);
	}

	public static void init(string devKey)
	{
		Debug.Log("AppsFlyer.init " + devKey);
	}

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		Debug.Log("AppsFlyer.trackRichEvent " + eventName + " {" + string.Join(",", eventValues.Select(kv => kv.Key + "=" + kv.Value)) + "}");
	}
}
