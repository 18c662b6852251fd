using System;
using System.Collections.Generic;
using System.Globalization;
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

	/// <summary>
	/// Coins with thousands grouped, e.g. 12500 gives "12,500".
	/// </summary>
	public string formatSoftCurrency(int amount)
	{
		return amount.ToString("#,0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The billing ids of every store item, as the billing service knows them.
	/// </summary>
	public string[] GetDeviceStoreItemIds()
	{
		string[] ids = new string[storeItems.Count];
		for (int i = 0; i < storeItems.Count; i++)
		{
			ids[i] = storeItems[i].deviceProductId;
		}
		return ids;
	}

	public List<AbilityConfig> GetPositionAbilityList(int positionInRace, AbstractEvent e)
	{
		throw new NotImplementedException();
	}
}
