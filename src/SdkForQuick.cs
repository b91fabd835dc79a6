/*
 * Implements SdkBase on top of QuickSDK, with QuickSdkHandle feeding the SDK's events back into
 * the public on* methods. ShowLoginView and ShowPayView store the game's callbacks and start the
 * SDK flow. onSdkLogin, onSdkPay and onLoginOut invoke those callbacks without clearing them, so
 * they fire again on each later event. callFunction turns role data read from an SWriter into
 * GameRoleInfo for create, enter and update reports, and also handles the update check and app
 * restart.
 */
using System;
using quicksdk;
using Renvonor;
using UnityEngine;

public class SdkForQuick : SdkBase
{
	private void Awake()
	{
		Debugger.Log("SdkForQuick Awake!", new object[0]);
	}

	public void setSdkInit(bool isInit)
	{
		this.isSdkInit = isInit;
	}

	public override void ShowLoginView(SdkBase.callback callback, SdkBase.callback_2 callback_2 = null)
	{
		Debug.Log("显示登录");
		this.loginCallback = callback;
		// loginOutCallback is filled only here, so onLoginOut does nothing until a login has been
		// requested.
		this.loginOutCallback = callback_2;
		QuickSDK.getInstance().login();
	}

	public void onSdkLogin(UserInfo userInfo)
	{
		if (this.loginCallback != null)
		{
			// The second argument packs uid, token and the SDK channel type, separated by
			// semicolons, e.g. "1001;tok;9".
			this.loginCallback(userInfo.userName, string.Concat(new object[]
			{
				userInfo.uid,
				";",
				userInfo.token,
				";",
				QuickSDK.getInstance().channelType()
			}));
		}
	}

	public override void ShowPayView(SWriter payInfo, SdkBase.callback callback)
	{
		TankPayInfo tankPayInfo = TankPayInfo.Create(payInfo.GetData());
		this.paymentCallback = callback;
		Debug.Log("显示支付");
		// price is an integer string divided by 100, e.g. "600" gives amount and price 6.0. The
		// game's orderId is used as both cpOrderID and extrasParams.
		OrderInfo orderInfo = new OrderInfo
		{
			goodsID = tankPayInfo.iosPayCode,
			goodsName = tankPayInfo.name,
			amount = Convert.ToDouble(tankPayInfo.price) / 100.0,
			count = 1,
			goodsDesc = tankPayInfo.desc,
			quantifier = string.Empty,
			cpOrderID = tankPayInfo.orderId,
			extrasParams = tankPayInfo.orderId,
			price = Convert.ToDouble(tankPayInfo.price) / 100.0,
			callbackUrl = tankPayInfo.notifyUrl
		};
		// TankPayInfo has no balance, VIP level or creation time, so these are sent as "0".
		GameRoleInfo gameRoleInfo = new GameRoleInfo
		{
			gameRoleBalance = "0",
			gameRoleID = Convert.ToString(tankPayInfo.uid),
			gameRoleLevel = Convert.ToString(tankPayInfo.level),
			gameRoleName = tankPayInfo.roleName,
			partyName = string.Empty,
			serverID = Convert.ToString(tankPayInfo.zoneId),
			serverName = tankPayInfo.zoneName,
			vipLevel = "0",
			roleCreateTime = "0"
		};
		QuickSDK.getInstance().pay(orderInfo, gameRoleInfo);
	}

	public void onSdkPay(PayResult payResult)
	{
		if (this.paymentCallback != null)
		{
			// The SDK's pay result is not passed on; the game receives two empty strings.
			this.paymentCallback(string.Empty, string.Empty);
		}
	}

	public override void loginOut(SdkBase.callback callback)
	{
		QuickSDK.getInstance().logout();
	}

	public void onLoginOut()
	{
		if (this.loginOutCallback != null)
		{
			this.loginOutCallback();
		}
	}

	/// <summary>
	/// After the SDK exit, QuickSdkHandle.onExitSuccess closes the game.
	/// </summary>
	public void exitGame()
	{
		if (QuickSDK.getInstance().isChannelHasExitDialog())
		{
			QuickSDK.getInstance().exit();
		}
		else
		{
			QuickSDK.getInstance().exit();
		}
	}

	private void Update()
	{
		// On Android each back-key press asks the SDK to exit.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			this.exitGame();
		}
	}

	public override void callFunction(string funcname, SWriter info, SdkBase.callback callback)
	{
		// createRole, enterGame and submit all use createRoleInfo, so their senders must write the
		// same field layout.
		if (funcname.Equals("createRole"))
		{
			GameRoleInfo gameRoleInfo = this.createRoleInfo(info);
			QuickSDK.getInstance().createRole(gameRoleInfo);
			return;
		}
		if (funcname.Equals("enterGame"))
		{
			GameRoleInfo gameRoleInfo = this.createRoleInfo(info);
			QuickSDK.getInstance().enterGame(gameRoleInfo);
			return;
		}
		if (funcname.Equals("submit"))
		{
			GameRoleInfo gameRoleInfo = this.createRoleInfo(info);
			QuickSDK.getInstance().updateRole(gameRoleInfo);
			return;
		}
		if (funcname.Equals("checkLBUpdate"))
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				// updateCallback is not cleared after use, so every onLBUpdate result reaches it.
				this.updateCallback = callback;
				AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
				AndroidJavaClass miriliaUnityUtils = new AndroidJavaClass("com.excelliance.open.MiriliaUnityUtils");
				miriliaUnityUtils.CallStatic("checkLBUpdate", new object[] { activity, "__sdk" });
			}
			return;
		}
		if (funcname.Equals("restartApp") && Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaClass androidUtils = new AndroidJavaClass("com.mirilia.mirilia_sdk.AndroidUtils");
			androidUtils.CallStatic("restartApp", new object[] { activity });
		}
	}

	private GameRoleInfo createRoleInfo(SWriter info)
	{
		// Reads in a fixed order: role id (long), name, level (int), creation time (long), server
		// id (int), server name. A different write order misreads every later field.
		SReader sreader = SReader.Create(info.GetData());
		string roleId = sreader.ReadLong().ToString();
		string roleName = sreader.ReadString();
		int roleLevel = sreader.ReadInt();
		long createTime = sreader.ReadLong();
		string serverId = sreader.ReadInt().ToString();
		string serverName = sreader.ReadString();
		// Fields that the SWriter does not carry are sent as "0", and friendlist is set to the
		// literal shown.
		return new GameRoleInfo
		{
			gameRoleBalance = "0",
			gameRoleID = roleId,
			gameRoleLevel = roleLevel.ToString(),
			gameRoleName = roleName,
			partyName = "0",
			serverID = serverId,
			serverName = serverName,
			vipLevel = "0",
			roleCreateTime = createTime.ToString(),
			gameRoleGender = "0",
			gameRolePower = "0",
			partyId = "0",
			professionId = "0",
			profession = "0",
			partyRoleId = "0",
			partyRoleName = "0",
			friendlist = "无"
		};
	}

	public override int getQuickChannel()
	{
		// The same value forms the third part of the login string built in onSdkLogin.
		return QuickSDK.getInstance().channelType();
	}

	public void onLBUpdate(string result)
	{
		if (this.updateCallback != null)
		{
			this.updateCallback(result, result);
		}
	}

	/// <summary>
	/// Set by QuickSdkHandle to the outcome of SDK initialisation.
	/// </summary>
	private bool isSdkInit;
}
