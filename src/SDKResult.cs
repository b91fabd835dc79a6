/// <summary>
/// Holds one payment result as plain string properties, covering return code and message, trade
/// numbers, amount, currency, promo code and serial id, with no parsing or checks.
/// </summary>
public class SDKResult
{
	public SDKResult()
	{
	}

	public string ReturnCode { get; set; }

	public string ReturnMsg { get; set; }

	public string PayResult { get; set; }

	public string FacTradeSeq { get; set; }

	public string PaymentType { get; set; }

	public string Amount { get; set; }

	public string Currency { get; set; }

	public string MyCardTradeNo { get; set; }

	public string MyCardType { get; set; }

	public string PromoCode { get; set; }

	public string SerialId { get; set; }
}
