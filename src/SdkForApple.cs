/*
 * Sends login through MyFacebook; for payment it only decodes the pay info and stores the
 * callback. PayResultCallback passes its string as both callback arguments once and then clears
 * the callback. Logout does nothing.
 */
using Renvonor;
using UnityEngine;

public class SdkForApple : SdkBase
{
	private void Awake()
	{
		this.m_facebook = new MyFacebook();
	}

	public override void ShowLoginView(SdkBase.callback callback, SdkBase.callback_2 callback_2 = null)
	{
		Debug.Log("显示登录");
		this.m_facebook.login(callback);
	}

	public override void ShowPayView(SWriter payInfo, SdkBase.callback callback)
	{
		TankPayInfo tankPayInfo = TankPayInfo.Create(payInfo.GetData());
		this.paymentCallback = callback;
		Debug.Log("显示支付");
	}

	private void PayResultCallback(string res)
	{
		if (this.paymentCallback != null)
		{
			this.paymentCallback(res, res);
			this.paymentCallback = null;
		}
	}

	public override void loginOut(SdkBase.callback callback)
	{
	}

	private MyFacebook m_facebook;
}
