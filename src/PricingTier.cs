using System;

/// <summary>
/// A coin price. defaultValue is the coin amount credited when the item is bought with real money
/// instead; a free tier needs no payment.
/// </summary>
[Serializable]
public class PricingTier
{
	public int value;
	public int defaultValue;
	public bool isFree;
}
