using System;

/// <summary>
/// The generated binder: registers every wrap with the Lua state. LuaScriptMgr calls it when it is
/// made.
/// </summary>
public static class LuaBinder
{
	public static void Bind(IntPtr L)
	{
		Battle_UIPoolWrap.Register(L);
		Race_CustomScreenshotManagerWrap.Register(L);
		Race_GameHttpRequestWrap.Register(L);
		Race_GameHttpResponseWrap.Register(L);
		Race_GameHttpWrap.Register(L);
		Race_XToolWrap.Register(L);
		TimerClockWrap.Register(L);
		UIShaderSpriteWrap.Register(L);
		XDDataManagerWrap.Register(L);
	}
}
