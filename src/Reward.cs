using System;

/// <summary>
/// A league map reward. Only its coins are applied.
/// </summary>
[Serializable]
public class Reward
{
	public string rewardId;
	public int softCurrency;
}
