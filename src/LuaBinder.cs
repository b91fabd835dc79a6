/*
 * Registers the delegate factory and then each class's Lua wrap with the given Lua state, after
 * which Lua code can reach those classes by name.
 */
using System;

/// <summary>
/// The generated binder: registers every wrap with the Lua state. LuaScriptMgr calls it when it is
/// made.
/// </summary>
public static class LuaBinder
{
	public static void Bind(IntPtr L)
	{
		// The factory makes the delegates, such as EventDelegate.Callback, that wraps like
		// EventDelegateWrap turn Lua functions into.
		DelegateFactory.Register(L);
		BaseMoveLogicWrap.Register(L);
		Battle_FightModuleWrap.Register(L);
		Battle_OnceDataWrap.Register(L);
		Battle_SkillEffectPoolWrap.Register(L);
		Battle_UIPoolWrap.Register(L);
		Battle_UnitDataWrap.Register(L);
		CityFightMapMoveWrap.Register(L);
		DealUpdateWrap.Register(L);
		// A type's namespace shows in its wrap's name with the dot as an underscore:
		// Download.DownloadManager gets Download_DownloadManagerWrap.
		Download_DownloadManagerWrap.Register(L);
		EearthControlWrap.Register(L);
		// Makes the EventDelegate library with Add and Set, which put Lua functions on lists such
		// as a button's onClick or DealUpdate's onUpDate.
		EventDelegateWrap.Register(L);
		HomeBuildControlWrap.Register(L);
		HomeSceneCameraControl2Wrap.Register(L);
		JWSoundManagerWrap.Register(L);
		JWTimeCallWrap.Register(L);
		JWWebViewWrap.Register(L);
		LineMoveWrap.Register(L);
		LuaInterface_LuaConstWrap.Register(L);
		LuaInterface_LuaUtilWrap.Register(L);
		MyFacebookWrap.Register(L);
		NGUIJsonToolWrap.Register(L);
		NoticeAppStateChangeWrap.Register(L);
		NotificationManagerWrap.Register(L);
		ParaSettingWrap.Register(L);
		ParaboleMoveWrap.Register(L);
		Race_CustomScreenshotManagerWrap.Register(L);
		Race_GameControlWrap.Register(L);
		Race_GameControl_LogTypeWrap.Register(L);
		Race_GameHttpRequestWrap.Register(L);
		Race_GameHttpResponseWrap.Register(L);
		Race_GameHttpWrap.Register(L);
		Race_GameManagerWrap.Register(L);
		Race_JWBroadcasrManagerWrap.Register(L);
		Race_JWDynamicLoadScrollviewWrap.Register(L);
		Race_PrefabPoolWrap.Register(L);
		Race_UtilitiesWrap.Register(L);
		Race_XToolWrap.Register(L);
		Renvonor_FileUtilsWrap.Register(L);
		Renvonor_SReaderWrap.Register(L);
		Renvonor_SWriterWrap.Register(L);
		Renvonor_TankSceneCameraMoveWrap.Register(L);
		Renvonor_TankSceneChangeTankWrap.Register(L);
		SceneLightMapWrap.Register(L);
		SdkBaseWrap.Register(L);
		TeamFightReportWrap.Register(L);
		TeamPvpWrap.Register(L);
		TimerClockWrap.Register(L);
		UIShaderSpriteWrap.Register(L);
		UnityEngine_GameObjectWrap.Register(L);
		UnityEngine_TextAssetWrap.Register(L);
		XDDataManagerWrap.Register(L);
		appsflyerTrackWrap.Register(L);
	}
}
