/// <summary>
/// A product as the billing service reports it: its billing id and the display price in the
/// store's currency.
/// </summary>
public class IAPProduct {
	public string productId;
	public string price;
	public string currencyCode;
}
