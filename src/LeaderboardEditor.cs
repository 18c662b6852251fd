/*
 * Editor-side leaderboard service that never contacts a server. Sync fills the cache with a board
 * of 25 random entries when none exists for the event's leaderboard id, and Get hands back that
 * cached board. Submit only writes the scaled score to PlayerPrefs. Sync and SyncAll report
 * completion at once through onSyncAllComplete; onSyncStart and onSyncComplete are never raised,
 * and isSyncing and isSyncingEvent are always false.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using System.Collections.Generic;

public class LeaderboardEditor : ILeaderboardService {

	private Dictionary<string, Leaderboard> scoreCache;

	private static string LB_PREFIX = "BOGUS_LEADERBOARD_";

	private bool abortSync = false;
	private Queue<SyncOperation> syncQueue = new Queue<SyncOperation>();
	private SyncOperation currOp;

	#region Event properties

	public event System.Action onSyncAllComplete;
	public event System.Action<League, AbstractEvent> onSyncComplete;
	public event System.Action<League, AbstractEvent> onSyncStart;
	
	public event System.Action onSubmitSuccess;
	public event System.Action<string> onSubmitFailed;

	#endregion

	#region Accessors
	public bool isSyncingEvent (League league, AbstractEvent leagueEvent) {
		return false;
	}
	#endregion
	public void SyncAll ()
	{
		if (onSyncAllComplete != null) onSyncAllComplete();
	}

	/// <summary>
	/// Null arguments return before any event is raised. A board already in the cache is kept as
	/// is, and onSyncAllComplete fires in both cases.
	/// </summary>
	public void Sync(League league, AbstractEvent leagueEvent) {
		if (league == null || leagueEvent == null) return;

		Leaderboard lb = Get(leagueEvent.leaderboardId);
		if (lb == null)
			MakeStuffUp(league, leagueEvent);
		if (onSyncAllComplete != null) onSyncAllComplete();
	}

	/// <summary>
	/// Builds entries keyed "0" to "24" with matching player ids, about half marked as friends,
	/// values from 1 to 100 and integer ranks from 1 to 999. The board is then stored under the
	/// event's leaderboard id, replacing any earlier one.
	/// </summary>
	private void MakeStuffUp(League league, AbstractEvent leagueEvent) {
		if (league == null || leagueEvent == null)
			return;
		Leaderboard leaderboard = new Leaderboard();
		leaderboard.entries = new Dictionary<string, LeaderboardEntry>();
		leaderboard.league = league;
		leaderboard.leagueEvent = leagueEvent;
		for (int i=0;i<25;i++) {
			LeaderboardEntry entry = new LeaderboardEntry();
			entry.isFriend = Random.value > .5f;
			entry.playerId = i.ToString();
			entry.value = Random.Range(1f,100f);
			entry.rank = Random.Range(1,1000);
			leaderboard.entries.Add(i.ToString(),entry);
		}
		if (scoreCache == null)
			scoreCache = new Dictionary<string, Leaderboard>();
		if (scoreCache.ContainsKey(leagueEvent.leaderboardId))
			scoreCache[leagueEvent.leaderboardId] = leaderboard;
		else
			scoreCache.Add(leagueEvent.leaderboardId, leaderboard);
	}

	private void RetrieveScoresForPlayerId(string playerId, string leaderboardId) {
	}

	private void RetrieveScores (bool friendsOnly, int start, int end) {

	}

	/// <summary>
	/// Returns the cached board itself rather than a copy, so a caller's edits change the cache;
	/// null before the first Sync for that id.
	/// </summary>
	public Leaderboard Get (string leaderboardId) {
		if (scoreCache != null && scoreCache.ContainsKey(leaderboardId))
			return scoreCache[leaderboardId];

		return null;
	}

	#region Property implementation
	public bool isSupported {
		get { return true; }
	}
	#endregion

	public void Submit (League league, AbstractEvent leagueEvent, float value) {
		if (league == null || leagueEvent == null) return;
		Debug.Log("Sending " + ToValue(value, leagueEvent.leaderboardType) + " for leaderboard " + leagueEvent.leaderboardId);
		PlayerPrefs.SetString(LB_PREFIX + leagueEvent.leaderboardId, ToValue(value, leagueEvent.leaderboardType).ToString());
	}

	private float FromValue(long value, LeaderboardType type) {
		switch (type) {
		case LeaderboardType.Time:
			return value / 100.0f;
		case LeaderboardType.Distance:
			return value / 100.0f;
		default:
			Debug.LogError("Unsupported Leaderboard Type " + type);
			return 0f;
		}
	}

	/// <summary>
	/// Scales by 100 and truncates toward zero, so 12.75 becomes 1275 and 0.009 becomes 0;
	/// unsupported types log an error and give 0.
	/// </summary>
	private long ToValue(float value, LeaderboardType type) {
		switch (type) {
		case LeaderboardType.Time:
			return (long)(value * 100f);
		case LeaderboardType.Distance:
			return (long)(value * 100f);
		default:
			Debug.LogError("Unsupported Leaderboard Type " + type);
			return 0;
		}
	}

	public void Enable () {
	}

	public void Disable () {
	}

	public void Show (string leaderboardId) {
		Debug.Log("Cannot Show Leaderboard in the Editor");
	}
	
	public bool isSyncing {
		get {
			return false;
		}
	}
	
	#region Nested classes

	private class SyncOperation {
		public SyncOperationType type;
		public League league;
		public AbstractEvent leagueEvent;
	}

	private enum SyncOperationType {
		Personal=1, Friends
	}

	#endregion
}
