using UnityEngine;

/// <summary>
/// The object, kept across scenes, that holds the components Lua uses from the scene. The Launcher
/// makes it after each new LuaScriptMgr; what the previous Lua left (its object, its pending time
/// calls, its broadcast listeners) goes.
/// </summary>
public class LuaGameObject
{
	private static GameObject luaObj;

	public static void Create()
	{
		if (luaObj != null)
		{
			Object.Destroy(luaObj);
		}
		Race.JWBroadcasrManager.GetInstance().Clear();

		luaObj = new GameObject("LuaGameObject");
		Object.DontDestroyOnLoad(luaObj);
		luaObj.AddComponent<JWTimeCall>();
		luaObj.AddComponent<NoticeAppStateChange>();
	}
}
