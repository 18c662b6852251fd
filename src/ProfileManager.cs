using System;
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
		get { throw new NotImplementedException(); }
		set { throw new NotImplementedException(); }
	}

	public static void AddHardCurrency(int amount)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Negative amounts spend.
	/// </summary>
	public static void AddSoftCurrency(int amount)
	{
		throw new NotImplementedException();
	}

	public static int GetHardCurrency()
	{
		throw new NotImplementedException();
	}

	public static void SetHardCurrency(int amount)
	{
		throw new NotImplementedException();
	}

	public static int GetSoftCurrency()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Writes the profile to storage.
	/// </summary>
	public static void Commit()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Null when no league is saved.
	/// </summary>
	public static League GetCurrentLeague()
	{
		throw new NotImplementedException();
	}

	public static void SetCurrentLeague(League league)
	{
		throw new NotImplementedException();
	}

	public static bool isLeagueUnlocked(League league)
	{
		throw new NotImplementedException();
	}

	public static void UnlockLeague(League league)
	{
		throw new NotImplementedException();
	}

	public static void CompleteLeague(League league)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// The plane saved for the league, or null when none is saved.
	/// </summary>
	public static Vehicle GetCurrentVehicle(League league)
	{
		throw new NotImplementedException();
	}

	public static void SetCurrentVehicle(League league, Vehicle vehicle)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Id of the map node saved as selected in the league.
	/// </summary>
	public static string GetDefaultMapSelection(League league)
	{
		throw new NotImplementedException();
	}

	public static void SetDefaultMapSelection(League league, NodeController node)
	{
		throw new NotImplementedException();
	}

	public static int GetStarMax()
	{
		throw new NotImplementedException();
	}

	public static int GetStarMax(League league)
	{
		throw new NotImplementedException();
	}

	public static int GetStarTotal()
	{
		throw new NotImplementedException();
	}

	public static int GetStarTotal(League league)
	{
		throw new NotImplementedException();
	}

	public static bool isEventUnlocked(League league, AbstractEvent leagueEvent)
	{
		throw new NotImplementedException();
	}

	public static void UnlockEvent(League league, AbstractEvent leagueEvent)
	{
		throw new NotImplementedException();
	}

	public static bool isEventPlayed(League league, AbstractEvent leagueEvent)
	{
		throw new NotImplementedException();
	}

	public static bool isEventComplete(League league, AbstractEvent leagueEvent)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Null when no result is stored.
	/// </summary>
	public static EventResultType? GetEventResult(League league, AbstractEvent leagueEvent)
	{
		throw new NotImplementedException();
	}

	public static bool hasEventReplayConfirm(League league, AbstractEvent leagueEvent)
	{
		throw new NotImplementedException();
	}

	public static void SetReplayConfirm(League league, AbstractEvent leagueEvent)
	{
		throw new NotImplementedException();
	}

	public static bool hasEventHighscore(League league, AbstractEvent leagueEvent)
	{
		throw new NotImplementedException();
	}

	public static float GetEventHighscore(League league, AbstractEvent leagueEvent)
	{
		throw new NotImplementedException();
	}

	public static void SetEventHighscore(League league, AbstractEvent leagueEvent, float value)
	{
		throw new NotImplementedException();
	}

	public static bool hasFriendEventHighscore(League league, AbstractEvent leagueEvent)
	{
		throw new NotImplementedException();
	}

	public static string GetFriendEventHighscoreId(League league, AbstractEvent leagueEvent)
	{
		throw new NotImplementedException();
	}

	public static string GetFriendEventHighscoreName(League league, AbstractEvent leagueEvent)
	{
		throw new NotImplementedException();
	}

	public static float GetFriendEventHighscoreValue(League league, AbstractEvent leagueEvent)
	{
		throw new NotImplementedException();
	}

	public static void SetFriendEventHighscore(League league, AbstractEvent leagueEvent, string playerId, string alias, float value)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Unlocked: a neighbour has completed, so the gate can be selected.
	/// </summary>
	public static bool isGateUnlocked(League league, string gateId)
	{
		throw new NotImplementedException();
	}

	public static void UnlockGate(League league, string gateId)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Open: the gate's star cost has been paid.
	/// </summary>
	public static bool isGateOpen(League league, string gateId)
	{
		throw new NotImplementedException();
	}

	public static void OpenGate(League league, string gateId)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Unlocked means reachable; claimed means paid out.
	/// </summary>
	public static bool isLeagueRewardUnlocked(League league, Reward reward)
	{
		throw new NotImplementedException();
	}

	public static void UnlockLeagueReward(League league, Reward reward)
	{
		throw new NotImplementedException();
	}

	public static bool isLeagueRewardClaimed(League league, Reward reward)
	{
		throw new NotImplementedException();
	}

	public static void ClaimLeagueReward(League league, Reward reward)
	{
		throw new NotImplementedException();
	}

	public static bool isVehicleUnlocked(Vehicle vehicle)
	{
		throw new NotImplementedException();
	}

	public static void UnlockVehicle(Vehicle vehicle)
	{
		throw new NotImplementedException();
	}

	public static bool wasUnlockedWithCash(string vehicleName)
	{
		throw new NotImplementedException();
	}

	public static void SetUnlockedWithCash(string vehicleName)
	{
		throw new NotImplementedException();
	}

	public static bool isUpgradeUnlocked(Vehicle vehicle, StatType stat)
	{
		throw new NotImplementedException();
	}

	public static void UnlockUpgrade(Vehicle vehicle, StatType stat, bool unlocked)
	{
		throw new NotImplementedException();
	}

	public static int GetVehicleFuel(Vehicle vehicle)
	{
		throw new NotImplementedException();
	}

	public static void SetVehicleFuel(Vehicle vehicle, int fuel)
	{
		throw new NotImplementedException();
	}

	public static DateTime GetLastFuelRechargeTimeUTC(Vehicle vehicle)
	{
		throw new NotImplementedException();
	}

	public static void SetLastRefuelTime(Vehicle vehicle, DateTime utc)
	{
		throw new NotImplementedException();
	}
}
