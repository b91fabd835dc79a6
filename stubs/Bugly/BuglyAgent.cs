// Stand-in for the Bugly Unity plugin's BuglyAgent: there is no crash reporting service here, so
// each call is logged.
using UnityEngine;

public sealed class BuglyAgent
{
	public static void ConfigDebugMode(bool enable)
	{
		Debug.Log("BuglyAgent.ConfigDebugMode " + enable);
	}

	public static void InitWithAppId(string appId)
	{
		Debug.Log("BuglyAgent.InitWithAppId " + appId);
	}

	public static void EnableExceptionHandler()
	{
		Debug.Log("BuglyAgent.EnableExceptionHandler");
	}
}
