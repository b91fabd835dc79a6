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
		DealUpdateWrap.Register(L);
		JWWebViewWrap.Register(L);
		NGUIJsonToolWrap.Register(L);
		ParaSettingWrap.Register(L);
		Race_CustomScreenshotManagerWrap.Register(L);
		Race_JWDynamicLoadScrollviewWrap.Register(L);
		Race_XToolWrap.Register(L);
		SceneLightMapWrap.Register(L);
		UIShaderSpriteWrap.Register(L);
		XDDataManagerWrap.Register(L);
	}
}
