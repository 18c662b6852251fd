using System;
using UnityEngine;

/// <summary>
/// Keys of the localised string tables, passed to ServiceManager.Localise and to the labels.
/// Texts noted with {0}.. are format strings.
/// </summary>
public static class LanguageKeys {
	public const string TailDrift = "TAIL_DRIFT";
	public const string Yes = "YES";
	public const string No = "NO";
	public const string Race = "RACE";
	public const string Replay = "REPLAY";
	public const string Player = "PLAYER";
	public const string Friend = "FRIEND";
	public const string YourBest = "YOUR_BEST";
	public const string TakeOff = "TAKE_OFF";

	public const string EventDescClassic = "EVENT_DESC_CLASSIC";
	public const string EventDescTimeExtension = "EVENT_DESC_TIME_EXTENSION";
	public const string EventDescTimeTrial = "EVENT_DESC_TIME_TRIAL";
	public const string EventOneStarClassic = "EVENT_ONE_STAR_CLASSIC";
	public const string EventTwoStarClassic = "EVENT_TWO_STAR_CLASSIC";
	public const string EventThreeStarClassic = "EVENT_THREE_STAR_CLASSIC";

	public const string Locked = "LOCKED";
	public const string Unlock = "UNLOCK";
	public const string Unlocked = "UNLOCKED";
	public const string EventLockedDescription = "EVENT_LOCKED_DESCRIPTION";
	public const string EventUnlockedDescription = "EVENT_UNLOCKED_DESCRIPTION";

	public const string BonusClaimed = "BONUS_CLAIMED";
	public const string BonusUnclaimed = "BONUS_UNCLAIMED";
	public const string Collect = "COLLECT";
	public const string Collected = "COLLECTED";
	/// <summary>{0} coins.</summary>
	public const string RewardDescription = "REWARD_DESCRIPTION";
	/// <summary>{0} coins.</summary>
	public const string RewardClaimedDescription = "REWARD_CLAIMED_DESCRIPTION";

	public const string LeagueUnlocked = "LEAGUE_UNLOCKED";
	public const string NextLeague = "NEXT_LEAGUE";
	/// <summary>{0} league title.</summary>
	public const string TourCompleteComingEnd = "TOUR_COMPLETE_COMING_END";
	/// <summary>{0} league title.</summary>
	public const string TourCompleteComingSoonDescription = "TOUR_COMPLETE_COMING_SOON_DESCRIPTION";
	/// <summary>{0} current league title, {1} next league title.</summary>
	public const string TourCompleteDescription = "TOUR_COMPLETE_DESCRIPTION";

	public const string NotEnoughCoins = "NOT_ENOUGH_COINS";
	/// <summary>{0} coins short, {1} the pack's coins, {2} empty, {3} currency code, {4} price.</summary>
	public const string NativePurchaseText = "NATIVE_PURCHASE_TEXT";

	/// <summary>{0} track name, {1} event type, {2} result.</summary>
	public const string FacebookKing = "FACEBOOK_KING";
	/// <summary>{0} result, {1} track name, {2} event type.</summary>
	public const string FacebookPostRace = "FACEBOOK_POST_RACE";
	/// <summary>{0} track name, {1} event type, {2} result.</summary>
	public const string TwitterKing = "TWITTER_KING";
	/// <summary>{0} result, {1} track name, {2} event type.</summary>
	public const string TwitterPostRace = "TWITTER_POST_RACE";

	public const string RetentionImmediateMessage = "RETENTION_IMMEDIATE_MESSAGE";
	public const string RetentionShortTermMessage = "RETENTION_SHORT_TERM_MESSAGE";
	public const string RetentionLongTermMessage = "RETENTION_LONG_TERM_MESSAGE";
	public const string RetentionRefuelMessage = "RETENTION_REFUEL_MESSAGE";

	/// <summary>
	/// The key of the event type's name.
	/// </summary>
	public static string Get(RaceEventType type) {
		switch (type) {
			case RaceEventType.ClassicRace:
				return "EVENT_CLASSIC_RACE";
			case RaceEventType.TimeExtension:
				return "EVENT_TIME_EXTENSION";
			case RaceEventType.TimeTrial:
				return "EVENT_TIME_TRIAL";
			default:
				throw new ArgumentOutOfRangeException("type", type, null);
		}
	}

	/// <summary>
	/// The key of the event type's description.
	/// </summary>
	public static string GetEventDescription(RaceEventType type) {
		switch (type) {
			case RaceEventType.ClassicRace:
				return EventDescClassic;
			case RaceEventType.TimeExtension:
				return EventDescTimeExtension;
			case RaceEventType.TimeTrial:
				return EventDescTimeTrial;
			default:
				throw new ArgumentOutOfRangeException("type", type, null);
		}
	}

	/// <summary>
	/// The key of the upgrade stat's name.
	/// </summary>
	public static string Get(StatType stat) {
		switch (stat) {
			case StatType.Acceleration:
				return "STAT_ACCELERATION";
			case StatType.Speed:
				return "STAT_SPEED";
			case StatType.Handling:
				return "STAT_HANDLING";
			case StatType.Special:
				return "STAT_SPECIAL";
			default:
				throw new ArgumentOutOfRangeException("stat", stat, null);
		}
	}

	/// <summary>
	/// The key of the upgrade stat's description.
	/// </summary>
	public static string GetDescription(StatType stat) {
		switch (stat) {
			case StatType.Acceleration:
				return "STAT_ACCELERATION_DESC";
			case StatType.Speed:
				return "STAT_SPEED_DESC";
			case StatType.Handling:
				return "STAT_HANDLING_DESC";
			case StatType.Special:
				return "STAT_SPECIAL_DESC";
			default:
				throw new ArgumentOutOfRangeException("stat", stat, null);
		}
	}

	/// <summary>
	/// The language id to use when the player has chosen none: English, the language every key
	/// has a text in.
	/// </summary>
	public static string GetDefaultLanguage() {
		return LanguageId.English;
	}
}
