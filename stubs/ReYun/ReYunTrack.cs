// Stand-in for the ReYun (热云) tracking Unity SDK's ReYunTrack: there is no tracking service here,
// so each call is logged with its values; the desktop has no device id to hand back.
using UnityEngine;

public class ReYunTrack
{
	private static ReYunTrack instance = new ReYunTrack();

	public static ReYunTrack Instance
	{
		get { return instance; }
	}

	public void Track_Init(string appKey, string channelId)
	{
		Debug.Log("ReYunTrack.Track_Init " + appKey + " " + channelId);
	}

	public string Track_getDeviceId()
	{
		Debug.Log("ReYunTrack.Track_getDeviceId");
		return string.Empty;
	}

	public void Track_Register(string account)
	{
		Debug.Log("ReYunTrack.Track_Register " + account);
	}

	public void Track_Login(string account)
	{
		Debug.Log("ReYunTrack.Track_Login " + account);
	}

	public void Track_SetPaymentStart(string transactionId, string paymentType, string currencyType, float currencyAmount)
	{
		Debug.Log("ReYunTrack.Track_SetPaymentStart " + transactionId + " " + paymentType + " " + currencyType + " " + currencyAmount);
	}

	public void Track_SetPayment(string transactionId, string paymentType, string currencyType, float currencyAmount)
	{
		Debug.Log("ReYunTrack.Track_SetPayment " + transactionId + " " + paymentType + " " + currencyType + " " + currencyAmount);
	}
}
