/*
 * Connects the game's SdkBase calls to a native Android activity that offers login, pay and
 * floating-window methods, and sends tracking events to ReYunTrack. Awake runs init, which caches
 * the activity, reads the system version, starts tracking, stores the device id in SdkBase.imei
 * and then hands the channel and game parameters to the activity as JSON. Login and pay store the
 * caller's callback and call an activity method. callBack parses a JSON result string whose
 * retCode picks a branch, and that branch fires and clears the stored callback. callFunction
 * dispatches further requests by name.
 */
using System;
using Renvonor;
using UnityEngine;

public class SDKForAlyNew : SdkBase
{
	private void Awake()
	{
		Debugger.Log("Awake () 方法执行", new object[0]);
		this.init();
	}

	private void OnApplicationFocus(bool focusStatus)
	{
	}

	private void init()
	{
		this.unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		this.currentActivity = this.unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.mirilia.mirilia_sdk.AndroidUtils");
		// systemVersionInt is compared with 24 on loginsuccess to decide whether the floating
		// window is shown.
		this.systemVersionInt = androidJavaClass.CallStatic<int>("getSystemVersionInt", new object[] { this.currentActivity });
		ReYunTrack.Instance.Track_Init("YOUR_REYUN_APP_KEY", "android_partner");
		// SdkBase.imei is shared static state, set here from the tracking library's device id.
		SdkBase.imei = ReYunTrack.Instance.Track_getDeviceId();
		this.initXiGu();
	}

	private void initXiGu()
	{
		string channelId = "0";
		string channelName = "自然注册";
		string gameId = "13";
		string gameName = "第7装甲师(安卓版)";
		string gameAppId = "YOUR_GAME_APPID";
		string paySdkSignKey = "YOUR_PAYSDK_SIGN_KEY";
		string paySdkAddress = "http://pay.example:8000/sdk.php?s=";
		// Builds a flat JSON object of string fields, e.g. {"channel_id":"0","channel_name":...},
		// by plain concatenation.
		string sdkParams = string.Concat(new string[]
		{
			"{\"channel_id\":\"",
			channelId,
			"\",\"channel_name\":\"",
			channelName,
			"\",\"game_id\":\"",
			gameId,
			"\",\"game_name\":\"",
			gameName,
			"\",\"game_appid\":\"",
			gameAppId,
			"\",\"paysdk_signkey\":\"",
			paySdkSignKey,
			"\",\"paysdk_address\":\"",
			paySdkAddress,
			"\"}"
		});
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// The tag "__sdk" is the same one that checkLBUpdate passes.
				androidJavaObject.Call("initU3dParams", new object[] { "__sdk", sdkParams });
			}
		}
	}

	public override void ShowLoginView(SdkBase.callback callback, SdkBase.callback_2 callback_2 = null)
	{
		Debug.Log("显示登录");
		// Only one login can be pending: a second call replaces the stored callback, and callBack
		// clears it after the first loginsuccess.
		this.loginCallback = callback;
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("startLogin", new object[0]);
			}
		}
	}

	public override void ShowPayView(SWriter payInfo, SdkBase.callback callback)
	{
		TankPayInfo tankPayInfo = TankPayInfo.Create(payInfo.GetData());
		this.paymentCallback = callback;
		Debug.Log("显示支付");
		string orderId = tankPayInfo.orderId;
		string serverId = tankPayInfo.zoneId.ToString();
		string zoneName = tankPayInfo.zoneName;
		string roleId = tankPayInfo.uid.ToString();
		string grade = tankPayInfo.level.ToString();
		// The game's orderId travels in the "extend" field, and price is the integer from
		// TankPayInfo as text, e.g. "600".
		string payParams = string.Concat(new string[]
		{
			"{\"name\":\"",
			tankPayInfo.name,
			"\",\"price\":\"",
			tankPayInfo.price,
			"\",\"extend\":\"",
			orderId,
			"\",\"desc\":\"",
			tankPayInfo.desc,
			"\",\"serverId\":\"",
			serverId,
			"\",\"serverName\":\"",
			zoneName,
			"\",\"roleId\":\"",
			roleId,
			"\",\"roleName\":\"",
			tankPayInfo.roleName,
			"\",\"grade\":\"",
			grade,
			"\"}"
		});
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("startPay", new object[] { payParams });
			}
		}
	}

	public override void loginOut(SdkBase.callback callback)
	{
		Debug.Log("显示登录");
		// Logging out stores this callback in loginCallback and reopens the native login, so the
		// next loginsuccess reports through the callback given here.
		this.loginCallback = callback;
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("startLogin", new object[0]);
			}
		}
	}

	public override void callFunction(string funcname, SWriter info, SdkBase.callback callback)
	{
		// Matches exact, case-sensitive names. An unknown name does nothing, and callback is used
		// only by checkLBUpdate.
		if (funcname.Equals("setRegisterWithAccountID"))
		{
			// Each branch reads its fields in the order the sender wrote them; here that is a
			// single account id string.
			SReader reader = SReader.Create(info.GetData());
			string accountId = reader.ReadString();
			ReYunTrack.Instance.Track_Register(accountId);
			return;
		}
		if (funcname.Equals("setLoginWithAccountID"))
		{
			SReader reader = SReader.Create(info.GetData());
			string accountId = reader.ReadString();
			ReYunTrack.Instance.Track_Login(accountId);
			return;
		}
		if (funcname.Equals("setPaymentStart"))
		{
			SReader reader = SReader.Create(info.GetData());
			string orderId = reader.ReadString();
			string paymentType = reader.ReadString();
			string currencyType = reader.ReadString();
			// The integer amount is divided by 100.0 before tracking, e.g. 1999 is sent as 19.99f.
			float amount = (float)(reader.ReadInt() / 100.0);
			ReYunTrack.Instance.Track_SetPaymentStart(orderId, paymentType, currencyType, amount);
			return;
		}
		if (funcname.Equals("setPayment"))
		{
			SReader reader = SReader.Create(info.GetData());
			string orderId = reader.ReadString();
			string paymentType = reader.ReadString();
			string currencyType = reader.ReadString();
			float amount = (float)(reader.ReadInt() / 100.0);
			ReYunTrack.Instance.Track_SetPayment(orderId, paymentType, currencyType, amount);
			return;
		}
		if (funcname.Equals("closeFloat"))
		{
			// Hides the floating window and clears isLogin, which loginsuccess sets.
			this.showFloat(false);
			this.isLogin = false;
			return;
		}
		if (funcname.Equals("checkLBUpdate"))
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				// onLBUpdate hands the native result to this callback. It is not cleared after
				// use, so every later result also reaches it.
				this.updateCallback = callback;
				using AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				using AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
				using AndroidJavaClass miriliaUnityUtils = new AndroidJavaClass("com.excelliance.open.MiriliaUnityUtils");
				// On other platforms the request is dropped and callback is never called.
				miriliaUnityUtils.CallStatic("checkLBUpdate", new object[] { activity, "__sdk" });
			}
			return;
		}
		// restartApp also needs Android; on any other platform the call does nothing.
		if (funcname.Equals("restartApp") && Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaClass androidUtils = new AndroidJavaClass("com.mirilia.mirilia_sdk.AndroidUtils");
			androidUtils.CallStatic("restartApp", new object[] { activity });
		}
	}

	private void Update()
	{
	}

	private void showFloat(bool isShow)
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				if (isShow)
				{
					androidJavaObject.Call("startFloating", new object[0]);
				}
				else
				{
					androidJavaObject.Call("stopFloating", new object[0]);
				}
			}
		}
	}

	private string formatJSON(string json, string key)
	{
		// Returns the text between the first `key":"` and the next quote. For example, with
		// {"retCode":"loginsuccess"} and key retCode it returns loginsuccess. Only string-quoted
		// values can be read this way.
		string valueAndRest = json.Substring(json.IndexOf(key + "\":\"") + (key + "\":\"").Length);
		return valueAndRest.Substring(0, valueAndRest.IndexOf("\""));
	}

	/// <summary>
	/// retCode selects the branch. Further fields such as userid, token and code are read only by
	/// the branches that need them.
	/// </summary>
	private void callBack(string callback)
	{
		string retCode = this.formatJSON(callback, "retCode");
		string retMessage = this.formatJSON(callback, "retMessage");
		switch (retCode)
		{
		case "initcallback":
			break;
		case "loginsuccess":
		{
			this.isLogin = true;
			// The floating window is shown only when systemVersionInt is 24 or lower.
			if (this.systemVersionInt <= 24)
			{
				this.showFloat(true);
			}
			string userId = this.formatJSON(callback, "userid");
			string token = this.formatJSON(callback, "token");
			if (this.loginCallback != null)
			{
				// The callback receives userId as its first argument and "userId;token" as its
				// second, e.g. "123" and "123;abc".
				string userIdAndToken = userId + ";" + token;
				this.loginCallback(userId, userIdAndToken);
				// Cleared so that a later loginsuccess without a new ShowLoginView does not call
				// it again.
				this.loginCallback = null;
			}
			break;
		}
		case "loginfail":
			this.show("登录失败");
			this.showFloat(false);
			break;
		case "paycallback":
		{
			string code = this.formatJSON(callback, "code");
			// code carries a decimal part, and only the text before the first dot is compared,
			// e.g. "100.0" becomes "100".
			string codeWithoutDecimals = code.Substring(0, code.IndexOf("."));
			string payCode = codeWithoutDecimals;
			if (payCode != null)
			{
				// Only code 100 reaches the game, as ("pay","pay"), and then clears the callback.
				// Other codes are only logged and leave paymentCallback set.
				if (payCode == "100")
				{
					this.show("支付成功");
					if (this.paymentCallback != null)
					{
						this.paymentCallback("pay", "pay");
						this.paymentCallback = null;
					}
				}
				else if (payCode == "-100")
				{
					this.show("支付失败");
				}
				else if (payCode == "0")
				{
					this.show("支付取消");
				}
				else if (payCode == "6004")
				{
					this.show("支付未获取到返回结果");
				}
				else if (payCode == "5000")
				{
					this.show("支付重复");
				}
				else if (payCode == "8000")
				{
					this.show("支付正在确认");
				}
				else if (payCode == "6002")
				{
					this.show("支付网络连接出错");
				}
				else if (payCode == "-4")
				{
					this.show("支付认证被否决");
				}
				else if (payCode == "-3")
				{
					this.show("支付发送失败");
				}
				else if (payCode == "-5")
				{
					this.show("支付不支持");
				}
			}
			break;
		}
		case "exitcallback":
		{
			// Exit codes are only logged here; none of these branches closes the game.
			string exitCode = this.formatJSON(callback, "code");
			if (exitCode != null)
			{
				if (exitCode == "-1")
				{
					this.show("退出回调:调用退出弹框失败");
				}
				else if (exitCode == "-2")
				{
					this.show("退出回调:退出方法回调");
				}
				else if (exitCode == "-3")
				{
					this.show("退出回调:调用关闭退出弹框");
				}
				else if (exitCode == "-5")
				{
					this.show("退出回调:注销成功方法回调");
				}
				else if (exitCode == "-6")
				{
					this.show("退出回调:注销失败方法回调");
				}
			}
			break;
		}
		case "exitfrompersoninfo":
			this.show("个人中心退出方法回调");
			break;
		}
	}

	private void show(string msg)
	{
		Debugger.Log(msg, new object[0]);
	}

	/// <summary>
	/// Passes the native update-check result as both callback arguments.
	/// </summary>
	public void onLBUpdate(string result)
	{
		if (this.updateCallback != null)
		{
			this.updateCallback(result, result);
		}
	}

	/// <summary>
	/// Cached in init; the other methods fetch the activity again rather than using these fields.
	/// </summary>
	private AndroidJavaClass unityPlayer;

	private AndroidJavaObject currentActivity;

	/// <summary>
	/// Set on loginsuccess and cleared by loginfail's path only through closeFloat.
	/// </summary>
	private bool isLogin;

	private int systemVersionInt;
}
