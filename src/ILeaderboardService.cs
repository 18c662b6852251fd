/*
 * Declares what a leaderboard backend offers: enabling, submitting a value, syncing one league
 * event or all of them with events for sync start, completion and submit results, plus lookup and
 * display by leaderboard id.
 */
using System;

/// <summary>
/// A leaderboard service, as LeaderboardController uses it.
/// </summary>
public interface ILeaderboardService {
	event Action onSyncAllComplete;
	event Action<League, AbstractEvent> onSyncComplete;
	event Action<League, AbstractEvent> onSyncStart;
	event Action onSubmitSuccess;
	event Action<string> onSubmitFailed;

	bool isSupported { get; }
	bool isSyncing { get; }

	void Enable();
	void Disable();
	void Submit(League league, AbstractEvent leagueEvent, float value);
	void Sync(League league, AbstractEvent leagueEvent);
	void SyncAll();
	bool isSyncingEvent(League league, AbstractEvent leagueEvent);
	Leaderboard Get(string leaderboardId);
	void Show(string leaderboardId);
}
