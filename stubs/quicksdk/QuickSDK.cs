// Stand-in for QuickSDK's Unity plugin class quicksdk.QuickSDK: no channel SDK runs here, so each
// call is logged and its answer reaches the listener one frame later, as the native side's message
// would. Sign-in signs in the account named by SDK_ACCOUNT (token SDK_TOKEN); without one it fails
// as a cancelled sign-in does. Payment always answers unpaid.
using System;
using System.Collections;
using UnityEngine;

namespace quicksdk
{
	public class QuickSDK
	{
		private static QuickSDK instance;

		private QuickSDKListener listener;

		public static QuickSDK getInstance()
		{
			if (instance == null)
			{
				instance = new QuickSDK();
			}
			return instance;
		}

		public void setListener(QuickSDKListener listener)
		{
			Debug.Log("QuickSDK.setListener");
			this.listener = listener;
			this.answer(delegate { listener.onInitSuccess(); });
		}

		public void login()
		{
			Debug.Log("QuickSDK.login");
			string account = Environment.GetEnvironmentVariable("SDK_ACCOUNT");
			if (string.IsNullOrEmpty(account))
			{
				this.answer(delegate { this.listener.onLoginFailed(new ErrorMsg { errMsg = "cancelled" }); });
				return;
			}
			UserInfo userInfo = new UserInfo
			{
				uid = account,
				userName = account,
				token = Environment.GetEnvironmentVariable("SDK_TOKEN") ?? string.Empty
			};
			this.answer(delegate { this.listener.onLoginSuccess(userInfo); });
		}

		public void logout()
		{
			Debug.Log("QuickSDK.logout");
			this.answer(delegate { this.listener.onLogoutSuccess(); });
		}

		public void pay(OrderInfo orderInfo, GameRoleInfo roleInfo)
		{
			Debug.Log(string.Format("QuickSDK.pay goodsID={0} goodsName={1} goodsDesc={2} amount={3} price={4} count={5} cpOrderID={6} extrasParams={7} callbackUrl={8} {9}",
				orderInfo.goodsID, orderInfo.goodsName, orderInfo.goodsDesc, orderInfo.amount, orderInfo.price, orderInfo.count,
				orderInfo.cpOrderID, orderInfo.extrasParams, orderInfo.callbackUrl, describe(roleInfo)));
			PayResult payResult = new PayResult { orderId = orderInfo.cpOrderID };
			this.answer(delegate { this.listener.onPayFailed(payResult); });
		}

		public void createRole(GameRoleInfo roleInfo)
		{
			Debug.Log("QuickSDK.createRole " + describe(roleInfo));
		}

		public void enterGame(GameRoleInfo roleInfo)
		{
			Debug.Log("QuickSDK.enterGame " + describe(roleInfo));
		}

		public void updateRole(GameRoleInfo roleInfo)
		{
			Debug.Log("QuickSDK.updateRole " + describe(roleInfo));
		}

		public int channelType()
		{
			Debug.Log("QuickSDK.channelType");
			return 0;
		}

		public bool isChannelHasExitDialog()
		{
			Debug.Log("QuickSDK.isChannelHasExitDialog");
			return false;
		}

		public void exit()
		{
			Debug.Log("QuickSDK.exit");
			this.answer(delegate { this.listener.onExitSuccess(); });
		}

		public void exitGame()
		{
			Debug.Log("QuickSDK.exitGame");
			Application.Quit();
		}

		private static string describe(GameRoleInfo r)
		{
			return string.Format("role gameRoleID={0} gameRoleName={1} gameRoleLevel={2} roleCreateTime={3} serverID={4} serverName={5}",
				r.gameRoleID, r.gameRoleName, r.gameRoleLevel, r.roleCreateTime, r.serverID, r.serverName);
		}

		// The native side answers through UnitySendMessage, which lands on a later frame.
		private void answer(Action message)
		{
			if (this.listener != null)
			{
				this.listener.StartCoroutine(nextFrame(message));
			}
		}

		private static IEnumerator nextFrame(Action message)
		{
			yield return null;
			message();
		}
	}
}
