using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's saved profile: currencies, league, event, gate and reward progress, planes,
/// upgrades and fuel. Kept in PlayerPrefs.
/// </summary>
public static class ProfileManager
{
	/// <summary>
	/// Set once the player has spent real money, which can be used to decide whether to show adverts.
	/// </summary>
	public static bool SpentCashDontShowAds
	{
		get { return GetFlag("spentCash"); }
		set { SetFlag("spentCash", value); }
	}

	public static void AddHardCurrency(int amount)
	{
		SetHardCurrency(GetHardCurrency() + amount);
	}

	/// <summary>
	/// Negative amounts spend.
	/// </summary>
	public static void AddSoftCurrency(int amount)
	{
		PlayerPrefs.SetInt("softCurrency", GetSoftCurrency() + amount);
	}

	public static int GetHardCurrency()
	{
		return PlayerPrefs.GetInt("hardCurrency", 0);
	}

	public static void SetHardCurrency(int amount)
	{
		PlayerPrefs.SetInt("hardCurrency", amount);
	}

	public static int GetSoftCurrency()
	{
		return PlayerPrefs.GetInt("softCurrency", 0);
	}

	/// <summary>
	/// Writes the profile to storage.
	/// </summary>
	public static void Commit()
	{
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Null when no league is saved.
	/// </summary>
	public static League GetCurrentLeague()
	{
		string id = PlayerPrefs.GetString("currentLeague");
		foreach (League league in ServiceManager.Settings.leagues)
		{
			if (league.id == id)
				return league;
		}
		return null;
	}

	public static void SetCurrentLeague(League league)
	{
		PlayerPrefs.SetString("currentLeague", league.id);
	}

	/// <summary>
	/// The default league is unlocked from the start.
	/// </summary>
	public static bool isLeagueUnlocked(League league)
	{
		return league.isDefault || GetFlag(LeagueKey(league) + ".unlocked");
	}

	public static void UnlockLeague(League league)
	{
		SetFlag(LeagueKey(league) + ".unlocked", true);
	}

	public static void CompleteLeague(League league)
	{
		SetFlag(LeagueKey(league) + ".complete", true);
	}

	/// <summary>
	/// The plane saved for the league, or null when none is saved.
	/// </summary>
	public static Vehicle GetCurrentVehicle(League league)
	{
		string id = PlayerPrefs.GetString(LeagueKey(league) + ".vehicle");
		foreach (VehicleClass vehicleClass in ServiceManager.Settings.vehicleClasses)
		{
			foreach (Vehicle vehicle in vehicleClass.vehicles)
			{
				if (vehicle.id == id)
					return vehicle;
				if (vehicle.variants != null)
				{
					foreach (Vehicle variant in vehicle.variants)
					{
						if (variant.id == id)
							return variant;
					}
				}
			}
		}
		return null;
	}

	public static void SetCurrentVehicle(League league, Vehicle vehicle)
	{
		PlayerPrefs.SetString(LeagueKey(league) + ".vehicle", vehicle.id);
	}

	/// <summary>
	/// Id of the map node saved as selected in the league.
	/// </summary>
	public static string GetDefaultMapSelection(League league)
	{
		return PlayerPrefs.GetString(LeagueKey(league) + ".mapSelection");
	}

	public static void SetDefaultMapSelection(League league, NodeController node)
	{
		PlayerPrefs.SetString(LeagueKey(league) + ".mapSelection", node.id);
	}

	/// <summary>
	/// Three stars for every event of every league.
	/// </summary>
	public static int GetStarMax()
	{
		int max = 0;
		foreach (League league in ServiceManager.Settings.leagues)
			max += GetStarMax(league);
		return max;
	}

	public static int GetStarMax(League league)
	{
		return league.events.Count * 3;
	}

	public static int GetStarTotal()
	{
		int total = 0;
		foreach (League league in ServiceManager.Settings.leagues)
			total += GetStarTotal(league);
		return total;
	}

	public static int GetStarTotal(League league)
	{
		int total = 0;
		foreach (AbstractEvent leagueEvent in league.events)
			total += GetEventStars(league, leagueEvent);
		return total;
	}

	/// <summary>
	/// The league's first event is unlocked from the start.
	/// </summary>
	public static bool isEventUnlocked(League league, AbstractEvent leagueEvent)
	{
		return (league.events.Count > 0 && league.events[0] == leagueEvent) || GetFlag(EventKey(league, leagueEvent) + ".unlocked");
	}

	public static void UnlockEvent(League league, AbstractEvent leagueEvent)
	{
		SetFlag(EventKey(league, leagueEvent) + ".unlocked", true);
	}

	public static bool isEventPlayed(League league, AbstractEvent leagueEvent)
	{
		return GetFlag(EventKey(league, leagueEvent) + ".played");
	}

	/// <summary>
	/// Complete once a result with at least one star is stored.
	/// </summary>
	public static bool isEventComplete(League league, AbstractEvent leagueEvent)
	{
		return GetEventStars(league, leagueEvent) > 0;
	}

	/// <summary>
	/// Records a finished run: the event is played, and its star count is kept when it beats the
	/// stored one.
	/// </summary>
	public static void SetEventResult(League league, AbstractEvent leagueEvent, int stars)
	{
		SetFlag(EventKey(league, leagueEvent) + ".played", true);
		if (GetEventResult(league, leagueEvent) == null || stars > GetEventStars(league, leagueEvent))
			PlayerPrefs.SetInt(EventKey(league, leagueEvent) + ".stars", stars);
	}

	/// <summary>
	/// Null when no result is stored. The value is the best star count; None is no stars.
	/// </summary>
	public static EventResultType? GetEventResult(League league, AbstractEvent leagueEvent)
	{
		string key = EventKey(league, leagueEvent) + ".stars";
		if (!PlayerPrefs.HasKey(key))
			return null;
		return (EventResultType)PlayerPrefs.GetInt(key);
	}

	public static bool hasEventReplayConfirm(League league, AbstractEvent leagueEvent)
	{
		return GetFlag(EventKey(league, leagueEvent) + ".replayConfirm");
	}

	public static void SetReplayConfirm(League league, AbstractEvent leagueEvent)
	{
		SetFlag(EventKey(league, leagueEvent) + ".replayConfirm", true);
	}

	public static bool hasEventHighscore(League league, AbstractEvent leagueEvent)
	{
		return PlayerPrefs.HasKey(EventKey(league, leagueEvent) + ".highscore");
	}

	public static float GetEventHighscore(League league, AbstractEvent leagueEvent)
	{
		return PlayerPrefs.GetFloat(EventKey(league, leagueEvent) + ".highscore");
	}

	public static void SetEventHighscore(League league, AbstractEvent leagueEvent, float value)
	{
		PlayerPrefs.SetFloat(EventKey(league, leagueEvent) + ".highscore", value);
	}

	public static bool hasFriendEventHighscore(League league, AbstractEvent leagueEvent)
	{
		return PlayerPrefs.HasKey(EventKey(league, leagueEvent) + ".friendValue");
	}

	public static string GetFriendEventHighscoreId(League league, AbstractEvent leagueEvent)
	{
		return PlayerPrefs.GetString(EventKey(league, leagueEvent) + ".friendId");
	}

	public static string GetFriendEventHighscoreName(League league, AbstractEvent leagueEvent)
	{
		return PlayerPrefs.GetString(EventKey(league, leagueEvent) + ".friendName");
	}

	public static float GetFriendEventHighscoreValue(League league, AbstractEvent leagueEvent)
	{
		return PlayerPrefs.GetFloat(EventKey(league, leagueEvent) + ".friendValue");
	}

	public static void SetFriendEventHighscore(League league, AbstractEvent leagueEvent, string playerId, string alias, float value)
	{
		string key = EventKey(league, leagueEvent);
		PlayerPrefs.SetString(key + ".friendId", playerId);
		PlayerPrefs.SetString(key + ".friendName", alias);
		PlayerPrefs.SetFloat(key + ".friendValue", value);
	}

	/// <summary>
	/// Unlocked: a neighbour has completed, so the gate can be selected.
	/// </summary>
	public static bool isGateUnlocked(League league, string gateId)
	{
		return GetFlag(LeagueKey(league) + ".gate." + gateId + ".unlocked");
	}

	public static void UnlockGate(League league, string gateId)
	{
		SetFlag(LeagueKey(league) + ".gate." + gateId + ".unlocked", true);
	}

	/// <summary>
	/// Open: the gate's star cost has been paid.
	/// </summary>
	public static bool isGateOpen(League league, string gateId)
	{
		return GetFlag(LeagueKey(league) + ".gate." + gateId + ".open");
	}

	public static void OpenGate(League league, string gateId)
	{
		SetFlag(LeagueKey(league) + ".gate." + gateId + ".open", true);
	}

	/// <summary>
	/// Unlocked means reachable; claimed means paid out.
	/// </summary>
	public static bool isLeagueRewardUnlocked(League league, Reward reward)
	{
		return GetFlag(LeagueKey(league) + ".reward." + reward.rewardId + ".unlocked");
	}

	public static void UnlockLeagueReward(League league, Reward reward)
	{
		SetFlag(LeagueKey(league) + ".reward." + reward.rewardId + ".unlocked", true);
	}

	public static bool isLeagueRewardClaimed(League league, Reward reward)
	{
		return GetFlag(LeagueKey(league) + ".reward." + reward.rewardId + ".claimed");
	}

	public static void ClaimLeagueReward(League league, Reward reward)
	{
		SetFlag(LeagueKey(league) + ".reward." + reward.rewardId + ".claimed", true);
	}

	public static bool isVehicleUnlocked(Vehicle vehicle)
	{
		return GetFlag("vehicle." + vehicle.id + ".unlocked");
	}

	public static void UnlockVehicle(Vehicle vehicle)
	{
		SetFlag("vehicle." + vehicle.id + ".unlocked", true);
	}

	public static bool wasUnlockedWithCash(string vehicleName)
	{
		return GetFlag("vehicleName." + vehicleName + ".cash");
	}

	public static void SetUnlockedWithCash(string vehicleName)
	{
		SetFlag("vehicleName." + vehicleName + ".cash", true);
	}

	public static bool isUpgradeUnlocked(Vehicle vehicle, StatType stat)
	{
		return GetFlag("vehicle." + vehicle.id + ".upgrade." + stat);
	}

	public static void UnlockUpgrade(Vehicle vehicle, StatType stat, bool unlocked)
	{
		SetFlag("vehicle." + vehicle.id + ".upgrade." + stat, unlocked);
	}

	/// <summary>
	/// A plane with no stored fuel has a full tank.
	/// </summary>
	public static int GetVehicleFuel(Vehicle vehicle)
	{
		return PlayerPrefs.GetInt("vehicle." + vehicle.id + ".fuel", vehicle.maxFuel);
	}

	public static void SetVehicleFuel(Vehicle vehicle, int fuel)
	{
		PlayerPrefs.SetInt("vehicle." + vehicle.id + ".fuel", fuel);
	}

	/// <summary>
	/// Now, when no time is stored.
	/// </summary>
	public static DateTime GetLastFuelRechargeTimeUTC(Vehicle vehicle)
	{
		string storedTicks = PlayerPrefs.GetString("vehicle." + vehicle.id + ".refuelTime");
		if (storedTicks == "")
			return DateTime.UtcNow;
		return new DateTime(long.Parse(storedTicks, CultureInfo.InvariantCulture), DateTimeKind.Utc);
	}

	public static void SetLastRefuelTime(Vehicle vehicle, DateTime utc)
	{
		PlayerPrefs.SetString("vehicle." + vehicle.id + ".refuelTime", utc.Ticks.ToString(CultureInfo.InvariantCulture));
	}

	static int GetEventStars(League league, AbstractEvent leagueEvent)
	{
		return PlayerPrefs.GetInt(EventKey(league, leagueEvent) + ".stars", 0);
	}

	static string LeagueKey(League league)
	{
		return "league." + league.id;
	}

	static string EventKey(League league, AbstractEvent leagueEvent)
	{
		return LeagueKey(league) + ".event." + leagueEvent.id;
	}

	static bool GetFlag(string key)
	{
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	static void SetFlag(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
