using System;

/// <summary>
/// Set-up of one racer (type of Racer.config): the upgrades its plane has and the power-up it holds.
/// </summary>
public class RacerConfig
{
	public bool hasHandlingUpgrade;
	public bool hasAccelerationUpgrade;
	public bool hasSpeedUpgrade;
	public bool hasBoostUpgrade;

	// The power-up slot: one ability at a time, null when empty.
	private Ability powerup;

	public bool HasPowerup
	{
		get { return powerup != null; }
	}

	public Ability GetPowerupAbility()
	{
		return powerup;
	}

	public void SetPowerupAbility(AbilityConfig cfg)
	{
		powerup = new Ability(cfg);
	}

	public void ClearPowerupAbility()
	{
		powerup = null;
	}
}
