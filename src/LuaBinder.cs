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
		CityFightMapMoveWrap.Register(L);
		EearthControlWrap.Register(L);
		HomeBuildControlWrap.Register(L);
		HomeSceneCameraControl2Wrap.Register(L);
		Race_CustomScreenshotManagerWrap.Register(L);
		Race_XToolWrap.Register(L);
		Renvonor_TankSceneCameraMoveWrap.Register(L);
		UIShaderSpriteWrap.Register(L);
		XDDataManagerWrap.Register(L);
	}
}
