/*
 * Receives QuickSDK lifecycle events and passes them to SdkBase.instance, which must be an
 * SdkForQuick for the `as` casts to reach it. Start registers this object as the listener, so no
 * event arrives here before it runs. Init results set the SDK's init flag, and a successful login
 * hands the user to the game. Account switch and logout both end in onLoginOut. Pay cancel, pay
 * failure and share events are only logged or ignored.
 */
using quicksdk;
using UnityEngine;

public class QuickSdkHandle : QuickSDKListener
{
	private void Start()
	{
		MonoBehaviour.print("QuickSdk 设置监听");
		QuickSDK.getInstance().setListener(this);
	}

	public override void onInitSuccess()
	{
		Debug.Log("QuickSdk 初始化成功");
		(SdkBase.instance as SdkForQuick).setSdkInit(true);
	}

	public override void onInitFailed(ErrorMsg errMsg)
	{
		Debug.Log("QuickSdk 初始化失败：" + errMsg);
		(SdkBase.instance as SdkForQuick).setSdkInit(false);
	}

	public override void onLoginSuccess(UserInfo userInfo)
	{
		Debug.Log("QuickSdk 账号登录成功 uid:" + userInfo.uid);
		(SdkBase.instance as SdkForQuick).onSdkLogin(userInfo);
	}

	public override void onLoginFailed(ErrorMsg errMsg)
	{
		Debug.Log("QuickSdk 账号登录失败: " + errMsg);
		// A failed login is not reported to the game; the SDK login flow is simply opened again.
		QuickSDK.getInstance().login();
	}

	/// <summary>
	/// A switched account is handled like a logout: the game's logout callback runs and the new
	/// user info is not passed on.
	/// </summary>
	public override void onSwitchAccountSuccess(UserInfo userInfo)
	{
		Debug.Log("QuickSdk 账号切换成功 uid:" + userInfo.uid);
		(SdkBase.instance as SdkForQuick).onLoginOut();
	}

	public override void onLogoutSuccess()
	{
		Debug.Log("QuickSdk 账号退出成功 ");
		(SdkBase.instance as SdkForQuick).onLoginOut();
	}

	public override void onPaySuccess(PayResult payResult)
	{
		Debug.Log("QuickSdk 订单支付成功 orderId:" + payResult.orderId);
		(SdkBase.instance as SdkForQuick).onSdkPay(payResult);
	}

	public override void onPayCancel(PayResult payResult)
	{
		Debug.Log("QuickSdk 订单支付取消 orderId:" + payResult.orderId);
	}

	public override void onPayFailed(PayResult payResult)
	{
		Debug.Log("QuickSdk 订单支付失败 orderId:" + payResult.orderId);
	}

	public override void onExitSuccess()
	{
		Debug.Log("QuickSdk 退出成功");
		// Closes the game once the SDK confirms the exit.
		QuickSDK.getInstance().exitGame();
	}

	public override void onShareFiled(ErrorMsg errMsg)
	{
	}

	public override void onShareCancel()
	{
	}

	public override void onShareSuccess()
	{
	}
}
