using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game configuration asset held by ServiceManager: leagues, planes, store items and fuel rules.
/// </summary>
public class GameSettings : ScriptableObject
{
	public List<League> leagues = new List<League>();
	public List<VehicleClass> vehicleClasses = new List<VehicleClass>();

	/// <summary>
	/// Every product the store sells, matched to billing products by deviceProductId.
	/// </summary>
	public List<StoreProduct> storeItems = new List<StoreProduct>();

	/// <summary>
	/// Coin packs in the order they are offered.
	/// </summary>
	public List<StoreProduct> coinPacks = new List<StoreProduct>();

	public int fuelPerRace;

	/// <summary>
	/// Seconds to regain one fuel point.
	/// </summary>
	public float secondsPerFuel;

	public string appUrl;
	public string languageContactUrl;

	public string formatSoftCurrency(int amount)
	{
		throw new NotImplementedException();
	}

	public string[] GetDeviceStoreItemIds()
	{
		throw new NotImplementedException();
	}

	public List<AbilityConfig> GetPositionAbilityList(int positionInRace, AbstractEvent e)
	{
		throw new NotImplementedException();
	}
}
