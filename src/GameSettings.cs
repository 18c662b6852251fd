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

	/// <summary>
	/// The power-ups a pad gives to a racer in one race position.
	/// </summary>
	[Serializable]
	public class PositionAbilities
	{
		public List<AbilityConfig> abilities = new List<AbilityConfig>();
	}

	/// <summary>
	/// Power-ups by race position: the first entry for the leader, the next for second place, and
	/// the last entry for every place behind.
	/// </summary>
	public List<PositionAbilities> positionAbilities = new List<PositionAbilities>();

	/// <summary>
	/// The same lists serve every event. A position below 1 (a racer not yet placed) reads the
	/// leader's list.
	/// </summary>
	public List<AbilityConfig> GetPositionAbilityList(int positionInRace, AbstractEvent e)
	{
		int index = Mathf.Clamp(positionInRace - 1, 0, positionAbilities.Count - 1);
		return positionAbilities[index].abilities;
	}
}
