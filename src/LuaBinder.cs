using System;

/// <summary>
/// The generated binder: registers every wrap with the Lua state. LuaScriptMgr calls it when it is
/// made.
/// </summary>
public static class LuaBinder
{
	public static void Bind(IntPtr L)
	{
		BaseMoveLogicWrap.Register(L);
		Battle_FightModuleWrap.Register(L);
		Battle_OnceDataWrap.Register(L);
		Battle_SkillEffectPoolWrap.Register(L);
		Battle_UIPoolWrap.Register(L);
		Battle_UnitDataWrap.Register(L);
		LineMoveWrap.Register(L);
		ParaboleMoveWrap.Register(L);
		Race_CustomScreenshotManagerWrap.Register(L);
		Race_XToolWrap.Register(L);
		UIShaderSpriteWrap.Register(L);
		XDDataManagerWrap.Register(L);
	}
}
