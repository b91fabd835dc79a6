using System;
using Renvonor;
using UnityEngine;

/// <summary>
/// Adapter that drives the native Android login and payment layer through the current activity and
/// reports account and payment events to ReYunTrack.
/// </summary>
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

	/// <summary>
	/// Order matters: systemVersionInt must be set before any login result, because the
	/// loginsuccess branch of callBack compares it.
	/// </summary>
	private void init()
	{
		this.unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		this.currentActivity = this.unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.mirilia.mirilia_sdk.AndroidUtils");
		this.systemVersionInt = androidJavaClass.CallStatic<int>("getSystemVersionInt", new object[] { this.currentActivity });
		ReYunTrack.Instance.Track_Init("YOUR_REYUN_APP_KEY", "android_partner");
		// The device id is read only after Track_Init has run.
		SdkBase.imei = ReYunTrack.Instance.Track_getDeviceId();
		this.initXiGu();
	}

	private void initXiGu()
	{
		string text = "0";
		string text2 = "自然注册";
		string text3 = "13";
		string text4 = "第7装甲师(安卓版)";
		string text5 = "YOUR_GAME_APPID";
		string text6 = "YOUR_PAYSDK_SIGN_KEY";
		string text7 = "http://pay.example:8000/sdk.php?s=";
		// The values are inserted without escaping, so none may contain a double quote or
		// backslash, or the JSON breaks.
		string text8 = string.Concat(new string[]
		{
			"{\"channel_id\":\"",
			text,
			"\",\"channel_name\":\"",
			text2,
			"\",\"game_id\":\"",
			text3,
			"\",\"game_name\":\"",
			text4,
			"\",\"game_appid\":\"",
			text5,
			"\",\"paysdk_signkey\":\"",
			text6,
			"\",\"paysdk_address\":\"",
			text7,
			"\"}"
		});
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("initU3dParams", new object[] { "__sdk", text8 });
			}
		}
	}

	/// <summary>
	/// The callback is stored and fires once from callBack on "loginsuccess", then is cleared.
	/// </summary>
	public override void ShowLoginView(SdkBase.callback callback, SdkBase.callback_2 callback_2 = null)
	{
		Debug.Log("显示登录");
		this.loginCallback = callback;
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("startLogin", new object[0]);
			}
		}
	}

	/// <summary>
	/// The order id travels in the "extend" field. Price stays the integer string from TankPayInfo.
	/// name, desc and roleName must be free of quotes and backslashes, as in initXiGu.
	/// </summary>
	public override void ShowPayView(SWriter payInfo, SdkBase.callback callback)
	{
		TankPayInfo tankPayInfo = TankPayInfo.Create(payInfo.GetData());
		this.paymentCallback = callback;
		Debug.Log("显示支付");
		string orderId = tankPayInfo.orderId;
		string text = tankPayInfo.zoneId.ToString();
		string zoneName = tankPayInfo.zoneName;
		string text2 = tankPayInfo.uid.ToString();
		string text3 = tankPayInfo.level.ToString();
		string text4 = string.Concat(new string[]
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
			text,
			"\",\"serverName\":\"",
			zoneName,
			"\",\"roleId\":\"",
			text2,
			"\",\"roleName\":\"",
			tankPayInfo.roleName,
			"\",\"grade\":\"",
			text3,
			"\"}"
		});
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("startPay", new object[] { text4 });
			}
		}
	}

	/// <summary>
	/// Reopens the native login and replaces loginCallback, so the next "loginsuccess" goes to this
	/// callback.
	/// </summary>
	public override void loginOut(SdkBase.callback callback)
	{
		Debug.Log("显示登录");
		this.loginCallback = callback;
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("startLogin", new object[0]);
			}
		}
	}

	/// <summary>
	/// Unknown names do nothing. Only checkLBUpdate keeps the callback.
	/// </summary>
	public override void callFunction(string funcname, SWriter info, SdkBase.callback callback)
	{
		if (funcname.Equals("setRegisterWithAccountID"))
		{
			SReader sreader = SReader.Create(info.GetData());
			string text = sreader.ReadString();
			ReYunTrack.Instance.Track_Register(text);
			return;
		}
		if (funcname.Equals("setLoginWithAccountID"))
		{
			SReader sreader2 = SReader.Create(info.GetData());
			string text2 = sreader2.ReadString();
			ReYunTrack.Instance.Track_Login(text2);
			return;
		}
		if (funcname.Equals("setPaymentStart"))
		{
			SReader sreader3 = SReader.Create(info.GetData());
			string text3 = sreader3.ReadString();
			string text4 = sreader3.ReadString();
			string text5 = sreader3.ReadString();
			// The amount arrives as an int in hundredths: 600 becomes 6.0.
			float num = (float)((double)sreader3.ReadInt() / 100.0);
			ReYunTrack.Instance.Track_SetPaymentStart(text3, text4, text5, num);
			return;
		}
		if (funcname.Equals("setPayment"))
		{
			SReader sreader4 = SReader.Create(info.GetData());
			string text6 = sreader4.ReadString();
			string text7 = sreader4.ReadString();
			string text8 = sreader4.ReadString();
			float num2 = (float)((double)sreader4.ReadInt() / 100.0);
			ReYunTrack.Instance.Track_SetPayment(text6, text7, text8, num2);
			return;
		}
		if (funcname.Equals("closeFloat"))
		{
			// Hiding the floating view also clears isLogin.
			this.showFloat(false);
			this.isLogin = false;
			return;
		}
		if (funcname.Equals("checkLBUpdate"))
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				this.updateCallback = callback;
				using AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				using AndroidJavaObject @static = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
				using AndroidJavaClass androidJavaClass2 = new AndroidJavaClass("com.excelliance.open.MiriliaUnityUtils");
				androidJavaClass2.CallStatic("checkLBUpdate", new object[] { @static, "__sdk" });
			}
			return;
		}
		// Does nothing off Android.
		if (funcname.Equals("restartApp") && Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass androidJavaClass3 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject static2 = androidJavaClass3.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaClass androidJavaClass4 = new AndroidJavaClass("com.mirilia.mirilia_sdk.AndroidUtils");
			androidJavaClass4.CallStatic("restartApp", new object[] { static2 });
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

	/// <summary>
	/// Returns the text between `key":"` and the next quote, so only string values without escaped
	/// quotes work. With no closing quote, Substring(0, -1) throws ArgumentOutOfRangeException.
	/// </summary>
	private string formatJSON(string json, string key)
	{
		string text = json.Substring(json.IndexOf(key + "\":\"") + (key + "\":\"").Length);
		return text.Substring(0, text.IndexOf("\""));
	}

	/// <summary>
	/// Unknown retCode values are ignored.
	/// </summary>
	private void callBack(string callback)
	{
		string text = this.formatJSON(callback, "retCode");
		string text2 = this.formatJSON(callback, "retMessage");
		switch (text)
		{
		case "initcallback":
			break;
		case "loginsuccess":
		{
			this.isLogin = true;
			// The floating view is shown only when the system version int is 24 or lower.
			if (this.systemVersionInt <= 24)
			{
				this.showFloat(true);
			}
			string text4 = this.formatJSON(callback, "userid");
			string text5 = this.formatJSON(callback, "token");
			if (this.loginCallback != null)
			{
				// user is the userid and the second argument is "userid;token", e.g. "42;abc".
				string text6 = text4 + ";" + text5;
				this.loginCallback(text4, text6);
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
			string text7 = this.formatJSON(callback, "code");
			// Expects a decimal form such as "100.0", which becomes "100". Without a '.', IndexOf
			// gives -1 and Substring throws.
			string text8 = text7.Substring(0, text7.IndexOf("."));
			string text9 = text8;
			if (text9 != null)
			{
				// Only "100" reaches paymentCallback. Other codes are only logged, and the
				// callback stays stored.
				if (text9 == "100")
				{
					this.show("支付成功");
					if (this.paymentCallback != null)
					{
						this.paymentCallback("pay", "pay");
						this.paymentCallback = null;
					}
				}
				else if (text9 == "-100")
				{
					this.show("支付失败");
				}
				else if (text9 == "0")
				{
					this.show("支付取消");
				}
				else if (text9 == "6004")
				{
					this.show("支付未获取到返回结果");
				}
				else if (text9 == "5000")
				{
					this.show("支付重复");
				}
				else if (text9 == "8000")
				{
					this.show("支付正在确认");
				}
				else if (text9 == "6002")
				{
					this.show("支付网络连接出错");
				}
				else if (text9 == "-4")
				{
					this.show("支付认证被否决");
				}
				else if (text9 == "-3")
				{
					this.show("支付发送失败");
				}
				else if (text9 == "-5")
				{
					this.show("支付不支持");
				}
			}
			break;
		}
		case "exitcallback":
		{
			// Exit codes are compared as sent, without stripping decimals.
			string text10 = this.formatJSON(callback, "code");
			string text11 = text10;
			if (text11 != null)
			{
				if (text11 == "-1")
				{
					this.show("退出回调:调用退出弹框失败");
				}
				else if (text11 == "-2")
				{
					this.show("退出回调:退出方法回调");
				}
				else if (text11 == "-3")
				{
					this.show("退出回调:调用关闭退出弹框");
				}
				else if (text11 == "-5")
				{
					this.show("退出回调:注销成功方法回调");
				}
				else if (text11 == "-6")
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
	/// Passes the result as both arguments. The callback is not cleared, so every later update
	/// result reaches it.
	/// </summary>
	public void onLBUpdate(string result)
	{
		if (this.updateCallback != null)
		{
			this.updateCallback(result, result);
		}
	}

	private AndroidJavaClass unityPlayer;

	private AndroidJavaObject currentActivity;

	private bool isLogin;

	private int systemVersionInt;
}
