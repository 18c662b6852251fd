using System;

/// <summary>
/// A store item from the settings: a coin pack or a plane bought with real money.
/// </summary>
[Serializable]
public class StoreProduct
{
	public string productId;
	public string deviceProductId;
	public string androidProductId;
	public bool isConsumable;
	public int softCurrency;
	public Vehicle plane;
}
