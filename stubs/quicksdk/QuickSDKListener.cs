// Stand-in for QuickSDK's Unity plugin class quicksdk.QuickSDKListener: the component that gets the
// SDK's answers; the game's handler overrides every one.
using UnityEngine;

namespace quicksdk
{
	public abstract class QuickSDKListener : MonoBehaviour
	{
		public abstract void onInitSuccess();

		public abstract void onInitFailed(ErrorMsg errMsg);

		public abstract void onLoginSuccess(UserInfo userInfo);

		public abstract void onLoginFailed(ErrorMsg errMsg);

		public abstract void onSwitchAccountSuccess(UserInfo userInfo);

		public abstract void onLogoutSuccess();

		public abstract void onPaySuccess(PayResult payResult);

		public abstract void onPayCancel(PayResult payResult);

		public abstract void onPayFailed(PayResult payResult);

		public abstract void onExitSuccess();

		public abstract void onShareFiled(ErrorMsg errMsg);

		public abstract void onShareCancel();

		public abstract void onShareSuccess();
	}
}
