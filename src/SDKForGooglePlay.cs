/*
 * Sends login through MyFacebook and payment to the Android activity's ShowPayView method, with
 * the decoded TankPayInfo as JSON. The payment callback is kept until OnGooglePlayCallBack
 * delivers a message; that message is passed on once and the callback is then cleared. Logout and
 * callFunction do nothing.
 */
using LitJson;
using Renvonor;
using UnityEngine;

public class SDKForGooglePlay : SdkBase
{
	private void Awake()
	{
		this.m_facebook = new MyFacebook();
	}

	public override void ShowLoginView(SdkBase.callback callback, SdkBase.callback_2 callback_2 = null)
	{
		this.m_facebook.login(callback);
	}

	public override void ShowPayView(SWriter payInfo, SdkBase.callback callback)
	{
		TankPayInfo tankPayInfo = TankPayInfo.Create(payInfo.GetData());
		this.paymentCallback = callback;
		Debug.Log("显示支付");
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		// If the activity is missing, no payment starts but the stored callback stays set.
		if (activity == null)
		{
			Debug.LogError("获得不到JAVA对象");
			return;
		}
		string payStr = string.Empty;
		// LitJson writes each TankPayInfo field under its own name, so the native side receives
		// e.g. {"uid":...,"price":"600",...} with price as a string.
		JsonData jsonData = new JsonData();
		jsonData["uid"] = tankPayInfo.uid;
		jsonData["roleName"] = tankPayInfo.roleName;
		jsonData["level"] = tankPayInfo.level;
		jsonData["zoneId"] = tankPayInfo.zoneId;
		jsonData["zoneName"] = tankPayInfo.zoneName;
		jsonData["price"] = tankPayInfo.price;
		jsonData["name"] = tankPayInfo.name;
		jsonData["desc"] = tankPayInfo.desc;
		jsonData["orderId"] = tankPayInfo.orderId;
		jsonData["notifyUrl"] = tankPayInfo.notifyUrl;
		jsonData["ussign"] = tankPayInfo.ussign;
		jsonData["ucAccountId"] = tankPayInfo.ucAccountId;
		jsonData["iosPayType"] = tankPayInfo.iosPayType;
		jsonData["iosPayCode"] = tankPayInfo.iosPayCode;
		payStr = JsonMapper.ToJson(jsonData);
		MonoBehaviour.print("** payStr: " + payStr);
		activity.Call("ShowPayView", new object[] { payStr });
	}

	private void OnGooglePlayCallBack(string message)
	{
		// The same message is passed as both callback arguments.
		if (this.paymentCallback != null)
		{
			this.paymentCallback(message, message);
			this.paymentCallback = null;
		}
	}

	public override void loginOut(SdkBase.callback callback)
	{
	}

	public override void callFunction(string funcname, SWriter info, SdkBase.callback callback)
	{
	}

	private void Update()
	{
	}

	private MyFacebook m_facebook;
}
