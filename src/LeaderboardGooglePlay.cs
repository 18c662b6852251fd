/*
 * Keeps Google Play Games leaderboards in a local cache, loading one at a time. Sync and SyncAll
 * add operations to a queue, and SyncNext requests scores for the head operation without removing
 * it. The GPGManager success or failure callback then dequeues that head, so replies are matched
 * to requests purely by order. Each callback raises onSyncComplete and calls SyncNext again, and
 * an empty queue raises onSyncAllComplete. Enable must run first, or the head operation is never
 * dequeued.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using P31RestKit;
using LitJson;

public class LeaderboardGooglePlay : ILeaderboardService {

	#region Event properties

	public event System.Action onSubmitSuccess;
	public event System.Action<string> onSubmitFailed;
	public event System.Action<League, AbstractEvent> onSyncComplete;
	public event System.Action<League, AbstractEvent> onSyncStart;
	public event System.Action onSyncAllComplete;

	#endregion

	#region Delegates, Direct wrappers

	public void Enable () {
		GPGManager.loadScoresSucceededEvent += GPGManager_loadScoresSucceededEvent;
		GPGManager.loadScoresFailedEvent += GPGManager_loadScoresFailedEvent;
	}

	public void Disable () {
		GPGManager.loadScoresSucceededEvent -= GPGManager_loadScoresSucceededEvent;
		GPGManager.loadScoresFailedEvent -= GPGManager_loadScoresFailedEvent;
	}

	/// <summary>
	/// The failed operation is still dequeued and reported through onSyncComplete even when its id
	/// does not match, so the chain moves on to the next one. The cached board for that id is left
	/// untouched.
	/// </summary>
	void GPGManager_loadScoresFailedEvent (string leaderboardId, string error)
	{
		Debug.Log("Load score failed for leaderboard " + leaderboardId + " with error " + error);
		// A reply with nothing queued is only logged; SyncNext is not called here.
		if (opQueue.Count == 0) {
			Debug.LogError("Received load score failed while not expecting a result on leaderboard " + leaderboardId + " with error " + error);
			return;
		}

		SyncOp op = opQueue.Dequeue();
		if (op.leagueEvent.leaderboardId != leaderboardId) {
			Debug.LogError("Leaderboard ID mismatched between " + leaderboardId + " and " + op.leagueEvent.leaderboardId);
		}
		else {
			Debug.LogWarning("Failed to load leaderboard " + leaderboardId + " with error " + error);
		}

		if (onSyncComplete != null)
			onSyncComplete(op.league, op.leagueEvent);
		SyncNext();
	}

	void GPGManager_loadScoresSucceededEvent (List<GPGScore> scores)
	{
		if (opQueue.Count == 0) {
			string leaderboardId = string.Empty;
			if (scores.Count > 0)
				leaderboardId = scores[0].leaderboardId;
			Debug.LogError("Received load score success while not expecting a result: '" + leaderboardId + "'");
			return;
		}

		SyncOp op = opQueue.Dequeue();
		Debug.Log("GC: Leaderboard loaded for " + op.leagueEvent.leaderboardId);
		// A new board replaces any cached one for this id before its entries are filled, so
		// players missing from this reply are dropped. Entries are keyed by player id, so a
		// repeated id keeps the last score.
		Leaderboard leaderboard = new Leaderboard {
			league = op.league,
			leagueEvent = op.leagueEvent,
			lastSync = Time.time,
			entries = new Dictionary<string, LeaderboardEntry>()
		};

		// Build a leaderboard object
		scoreCache[op.leagueEvent.leaderboardId] = leaderboard;

		Debug.Log("Received " + scores.Count + " leaderboard scores");
		foreach (GPGScore score in scores) {
			float value = 0f;
			// Raw scores are fixed-point: Time divides by 1000 and Distance by 100, so a raw 12345
			// becomes 12.345 or 123.45. Entries of any other type are skipped.
			if (op.leagueEvent.leaderboardType == LeaderboardType.Distance) {
				value = FromDistance(score.value);
			}
			else if (op.leagueEvent.leaderboardType == LeaderboardType.Time) {
				value = FromTime(score.value);
			}
			else {
				Debug.LogError("Unexpected event type " + op.leagueEvent.leaderboardType + " with event " + op.leagueEvent.id);
				continue;
			}

			LeaderboardEntry entry = new LeaderboardEntry {
				isFriend = true, // GPG can only retrieve friends scores
				playerId = score.playerId,
				rank = (int)score.rank,
				value = value
			};
			leaderboard.entries[score.playerId] = entry;
			Debug.Log(string.Format("LEADERBOARD SCORE: {0} is {1} with {2}", score.displayName, score.rank, value));

			SyncLeaderboardEntry(op.league, op.leagueEvent, leaderboard, entry);
		}

		if (onSyncComplete != null)
			onSyncComplete(op.league, op.leagueEvent);
		SyncNext();
	}

	/// <summary>
	/// Compares the local player's own entry with the highscore stored by ProfileManager and
	/// updates the cached board or the profile. Every other entry is offered as the best friend
	/// score.
	/// </summary>
	private static void SyncLeaderboardEntry(League league, AbstractEvent leagueEvent, Leaderboard leaderboard, LeaderboardEntry entry) {
		string id = PlayGameServices.getLocalPlayerInfo().playerId;
		if (entry.playerId == id) {
			// Sync that nasty
			float highscore = ProfileManager.GetEventHighscore(league, leagueEvent);

			if (ProfileManager.hasEventHighscore(league,leagueEvent)) {
				Debug.Log("Checking if we need to update the leaderboard with a local score");
				Debug.Log("Checking " + highscore + " vs " + entry.value);
				Debug.Log("Original highscore local value: " + highscore);
				bool localNewer;
				// The comparison is strict, so equal values count as up to date. Example for a
				// Lowest board: a local 41.2 against 43.0 on the board makes localNewer true.
				if (leagueEvent.leaderboardOrder == LeaderboardOrder.Highest) {
					localNewer = highscore > entry.value;

				}
				else {
					localNewer = highscore < entry.value;
				}

				if (localNewer) {
					Debug.Log("Local score is better than the leaderboard score");
					// leaderboard is the cached board itself, so this edits the cache. The local
					// score is not resubmitted here.
					leaderboard.entries[entry.playerId].value = highscore;
				}
				else
					Debug.Log("Local score is up to date");
			}
			else {
				Debug.Log("Retrieving highscore from the leaderboard");
				// With no stored highscore, the leaderboard value becomes the local highscore.
				ProfileManager.SetEventHighscore(league, leagueEvent, entry.value);
			}
		}
		else {
			// Friend score, save it if it is better than what we have
			float entryValue = entry.value;
			Debug.Log("Syncing friend " + entry.playerId + " with value " + entryValue);
			PlayerData entryPlayer = GameSocialController.Instance.GetPlayerData(entry.playerId);
			string alias = string.Empty;
			if (entryPlayer != null) {
				alias = entryPlayer.alias;	
				Debug.Log("Found friend data " + alias + ":" + entryPlayer.alias);
			}
			
			// Do we have a cached friend highscore?
			if (!ProfileManager.hasFriendEventHighscore(league, leagueEvent)) {
				Debug.Log("We don't have a friend score, so just setting one now");
				ProfileManager.SetFriendEventHighscore(league, leagueEvent, entry.playerId, alias, entryValue);
			}
			else {
				float friendHighscoreValue = ProfileManager.GetFriendEventHighscoreValue(league, leagueEvent);
				
				Debug.Log("Checking if current score of " + friendHighscoreValue + " is better than " + entryValue);
				if (LeaderboardController.isBetterScore(leagueEvent.leaderboardOrder, entryValue, friendHighscoreValue)){
					Debug.Log("Updating the best friend score to player " + entry.playerId);
					ProfileManager.SetFriendEventHighscore(league, leagueEvent, entry.playerId, alias, entryValue);
				}
				else {
					Debug.Log("Friend score is not better");
				}
			}
		}
	}
	#endregion

	#region Property Implementation
	public bool isSupported {
		get { return true; }
	}
	#endregion

	/// <summary>
	/// Produces the fixed-point form that FromTime reads back; truncation drops anything below
	/// 1/1000, so 12.3456 becomes 12345.
	/// </summary>
	private long ToTime(float value) {
		return (long)(value * 1000.0f);
	}

	private long ToDistance(float value) {
		return (long)(value * 100.0f);
	}

	private float FromTime(long value) {
		return value / 1000.0f;
	}

	private float FromDistance(long value) {
		return value / 100.0f;
	}

	/// <summary>
	/// Any type other than Time or Distance throws NotSupportedException before anything is
	/// submitted. Submitting does not touch the cache, so the new score appears only after a sync.
	/// </summary>
	public void Submit(League league, AbstractEvent leagueEvent, float value) {
		long gpgValue;

		switch(leagueEvent.leaderboardType) {
		case LeaderboardType.Time:
			gpgValue = ToTime(value);
			break;
		case LeaderboardType.Distance:
			gpgValue = ToDistance(value);
			break;
		default:
			throw new NotSupportedException();
		}

		PlayGameServices.submitScore(leagueEvent.leaderboardId, gpgValue, string.Empty);
	}

	public void Show(string leaderboardId) {
		PlayGameServices.showLeaderboard(leaderboardId);
	}

	private Leaderboard Clone(Leaderboard source) {
		return new Leaderboard(source);
	}

	// Accessor
	public Leaderboard Get(string leaderboardId) {
		// Hands out a deep copy made by the Leaderboard copy constructor, so callers cannot alter
		// the cache; null when no load for this id has succeeded.
		if (scoreCache != null && scoreCache.ContainsKey(leaderboardId)) {
			return Clone(scoreCache[leaderboardId]);
		}
		return null;
	}

	public bool isSyncing {
		get {
			return opQueue.Count > 0;
		}
	}

	/// <summary>
	/// Refuses to start while any operation is queued. Leagues marked coming soon are skipped, and
	/// if nothing gets queued, SyncNext raises onSyncAllComplete at once.
	/// </summary>
	public void SyncAll() {
		if (isSyncing) {
			Debug.Log("Cannot start sync, already syncing");
			return;
		}

		// Queue up sync entries for each leaderboard
		foreach (League league in ServiceManager.Settings.leagues) {
			if (league.isComingSoon)
				continue;

			foreach (AbstractEvent leagueEvent in league.events) {
				QueueSync(league, leagueEvent);
			}
		}

		SyncNext();
	}

	/// <summary>
	/// An event already queued is not added twice. While a chain is running, the new operation
	/// waits at the tail until the chain reaches it; only an idle service starts SyncNext here.
	/// </summary>
	public void Sync(League league, AbstractEvent leagueEvent) {
		if (isSyncingEvent(league, leagueEvent)) return;

		bool wasSyncing = isSyncing;
		QueueSync(league,leagueEvent);

		if (!wasSyncing)
			SyncNext();
	}

	/// <summary>
	/// Operations are matched by leaderboard id, not by event object, so two events sharing an id
	/// count as one.
	/// </summary>
	public bool isSyncingEvent (League league, AbstractEvent leagueEvent) {
		foreach (SyncOp op in opQueue) {
			if (op.leagueEvent.leaderboardId == leagueEvent.leaderboardId) return true;
						
		}
		return false;
	}

	#region Operation Queue
	// Our operation queue, since we may need to sync many things
	private Queue<SyncOp> opQueue = new Queue<SyncOp>();
	// Records leaderboards we have already sync'd
	private Dictionary<string, Leaderboard> scoreCache = new Dictionary<string, Leaderboard>();
	// Flushes the sync queue
	private void SyncNext() {
		// Reached after every finished operation, so onSyncAllComplete also follows a single Sync
		// once the queue drains.
		if (opQueue.Count == 0) {
			if (onSyncAllComplete != null) onSyncAllComplete();
			return;
		}

		// Peek rather than Dequeue keeps the operation queued while its request is pending, which
		// holds isSyncing and isSyncingEvent true until a callback removes it.
		SyncOp op = opQueue.Peek();
		if (onSyncStart != null)
			onSyncStart(op.league, op.leagueEvent);
		Debug.Log("Starting sync for leaderboard " + op.leagueEvent.leaderboardId);
		PlayGameServices.loadScoresForLeaderboard(op.leagueEvent.leaderboardId, GPGLeaderboardTimeScope.ALL_TIME, true, false);
	}

	private void QueueSync(League league, AbstractEvent leagueEvent) {
		SyncOp op = new SyncOp();
		op.league = league;
		op.leagueEvent = leagueEvent;
		opQueue.Enqueue(op);
	}

	// Sync Operation
	private class SyncOp {
		public League league;
		public AbstractEvent leagueEvent;
	}
	#endregion
}
