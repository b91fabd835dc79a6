/*
 * Sends login through MyFacebook and records the payment callback, but ShowPayView starts no
 * payment here. Only PayCancel reports back: it calls the callback with ("Cancel", "") once and
 * clears it. PayCompleted, logout and callFunction do nothing.
 */
using UnityEngine;

public class SDKForOffical : SdkBase
{
	private void Awake()
	{
		this.m_facebook = new MyFacebook();
		this.MyCardSDK = new AndroidJavaClass("tw.com.mycard.paymentsdk.unity.MyCardSDK");
	}

	public override void ShowLoginView(SdkBase.callback callback, SdkBase.callback_2 callback_2 = null)
	{
		this.m_facebook.login(callback);
	}

	public override void ShowPayView(Renvonor.SWriter payInfo, SdkBase.callback callback)
	{
		this.paymentCallback = callback;
	}

	public override void loginOut(SdkBase.callback callback)
	{
	}

	public override void callFunction(string funcname, Renvonor.SWriter info, SdkBase.callback callback)
	{
	}

	private void Update()
	{
	}

	public void PayCompleted(string result)
	{
	}

	public void PayCancel(string result)
	{
		if (this.paymentCallback != null)
		{
			this.paymentCallback("Cancel", string.Empty);
			this.paymentCallback = null;
		}
	}

	private AndroidJavaClass MyCardSDK;

	private SDKResult sdkOBJ;

	private MyFacebook m_facebook;
}
