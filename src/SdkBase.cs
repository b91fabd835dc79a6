/*
 * Base MonoBehaviour that every channel class overrides, with empty default login, pay, logout and
 * callFunction methods and a getQuickChannel that returns 0. Shared static state lives here:
 * instance is the active implementation that other code casts and calls, channel is read by
 * loadAppInfo through the native helper, and the device-id fields start empty. Each subclass keeps
 * the caller's callbacks in the protected fields and decides whether to clear or reuse them.
 * Update maps the Android back key to a native exit for two channel ids.
 */
using UnityEngine;

public class SdkBase : MonoBehaviour
{
	private void Start()
	{
	}

	public static void loadAppInfo()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaClass androidUtils = new AndroidJavaClass("com.mirilia.mirilia_sdk.AndroidUtils");
			// Until this runs, and on any platform other than Android, channel stays 0, which
			// equals ChannelId.Android.
			SdkBase.channel = androidUtils.CallStatic<int>("getIntMetaData", new object[] { activity, "channel" });
		}
	}

	public virtual void ShowLoginView(SdkBase.callback callback, SdkBase.callback_2 callback_2 = null)
	{
	}

	public virtual void ShowPayView(Renvonor.SWriter payInfo, SdkBase.callback callback)
	{
	}

	public virtual void loginOut(SdkBase.callback callback)
	{
	}

	public virtual void callFunction(string funcname, Renvonor.SWriter info, SdkBase.callback callback)
	{
	}

	public virtual int getQuickChannel()
	{
		return 0;
	}

	private void Update()
	{
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			// The back key exits through the native helper only for channel 0 (Android) or 11
			// (DALVIDEX_ANDROID).
			if (SdkBase.channel == (int)SdkBase.ChannelId.Android || SdkBase.channel == (int)SdkBase.ChannelId.DALVIDEX_ANDROID)
			{
				AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
				AndroidJavaClass androidUtils = new AndroidJavaClass("com.mirilia.mirilia_sdk.AndroidUtils");
				androidUtils.CallStatic("exitGame", new object[] { activity });
			}
		}
	}

	/// <summary>
	/// Must be assigned before QuickSdkHandle receives events, because it casts and calls this
	/// instance directly.
	/// </summary>
	public static SdkBase instance;

	public static string idfa = string.Empty;

	public static string idfv = string.Empty;

	public static string imei = string.Empty;

	public static int channel;

	protected SdkBase.callback loginCallback;

	protected SdkBase.callback paymentCallback;

	protected SdkBase.callback_2 loginOutCallback;

	protected SdkBase.callback updateCallback;

	/// <summary>
	/// Implicit members follow the previous value: IOS_DALVIDEX is 102, FANTI_MYCARD 302 and
	/// FANTI_IOS 303.
	/// </summary>
	public enum ChannelId
	{
		Android,
		IOS,
		PingShen,
		Mac,
		MI = -10,
		UC = -9,
		DALVIDEX_ANDROID = 11,
		Quick = 100,
		IOS_APPLE = 101,
		IOS_DALVIDEX,
		FANTI_GOOGLE_PLAY = 301,
		FANTI_MYCARD,
		FANTI_IOS
	}

	/// <summary>
	/// Subclasses pass varied values through these two arguments, e.g. a user id with
	/// "userId;token", or the same message twice.
	/// </summary>
	public delegate void callback(string user, string pwd);

	public delegate void callback_2();
}
