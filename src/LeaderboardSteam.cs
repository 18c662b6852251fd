/*
 * Leaderboard service that does nothing: isSupported is false, Get returns null, both sync queries
 * are always false, and none of its events is ever raised.
 */
using UnityEngine;
using Prime31;

public class LeaderboardSteam : ILeaderboardService {

	#region Event properties

	public event System.Action onSubmitSuccess;
	public event System.Action<string> onSubmitFailed;
	public event System.Action<League, AbstractEvent> onSyncComplete;
	public event System.Action<League, AbstractEvent> onSyncStart;
	public event System.Action onSyncAllComplete;

	#endregion


	public void Enable () {
	}
	
	public void Disable () {
	}

	#region Property Implementation
	/// <summary>
	/// Reporting false is the only signal this service gives that its calls have no effect.
	/// </summary>
	public bool isSupported {
		get { return false; }
	}
	#endregion

	public void Submit (League league, AbstractEvent leagueEvent, float value) {}

	public void Show (string leaderboardId) {}
	
	public Leaderboard Get (string leaderboardId) {
		return null;
	}
	
	public bool isSyncing {
		get {
			return false;
		}
	}
	
	public void SyncAll ()
	{}

	public void Sync (League league, AbstractEvent leagueEvent) {}

	#region new method

	public bool isSyncingEvent (League league, AbstractEvent leagueEvent) {
		return false;
	}
	#endregion
}
