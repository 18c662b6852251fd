using System;

/// <summary>
/// Set-up of one racer (type of Racer.config): the upgrades its plane has and the power-up it holds.
/// </summary>
public class RacerConfig
{
	public bool hasHandlingUpgrade;
	public bool hasAccelerationUpgrade;
	public bool hasSpeedUpgrade;
	public bool hasBoostlUpgrade;

	public bool HasPowerup
	{
		get { throw new NotImplementedException(); }
	}

	public Ability GetPowerupAbility()
	{
		throw new NotImplementedException();
	}

	public void SetPowerupAbility(AbilityConfig cfg)
	{
		throw new NotImplementedException();
	}

	public void ClearPowerupAbility()
	{
		throw new NotImplementedException();
	}
}
