using System;
using UnityEngine;

/// <summary>
/// A plane: its model, stats and upgrades, prices and fuel.
/// </summary>
public class Vehicle : ScriptableObject
{
	public string id;
	public string vehicleName;
	public VehicleModelController prefab;
	public Vehicle[] variants;

	/// <summary>
	/// Written by the hangar carousel when it builds the plane's slot.
	/// </summary>
	[NonSerialized] public bool isLocked;
	public string lockedText;

	public PricingTier price;
	public PricingTier refuelPrice;
	public StoreProduct myIap;

	public int maxFuel;

	/// <summary>
	/// Base stats; the upgrade stats are deltas added on top.
	/// </summary>
	public VehicleStats defaultStats;
	public VehicleStats upgradeHandlingStats;
	public VehicleStats upgradeAccelerationStats;
	public VehicleStats upgradeSpeedStats;
	public VehicleStats upgradeBoostStats;

	/// <summary>
	/// Coin prices of the four stat upgrades.
	/// </summary>
	public PricingTier upgradeSpeedPrice;
	public PricingTier upgradeAccelerationPrice;
	public PricingTier upgradeHandlingPrice;
	public PricingTier upgradeSpecialPrice;

	public PricingTier getUpgradePriceTier(StatType stat)
	{
		switch (stat)
		{
			case StatType.Speed:
				return upgradeSpeedPrice;
			case StatType.Acceleration:
				return upgradeAccelerationPrice;
			case StatType.Handling:
				return upgradeHandlingPrice;
			case StatType.Special:
				return upgradeSpecialPrice;
			default:
				throw new ArgumentOutOfRangeException("stat", stat, null);
		}
	}
}
