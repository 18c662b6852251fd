using UnityEngine;
using Prime31;

/// THIS CONTROLLER IS DESIGNED TO BE USED AS A SINGLETON
public class LeaderboardController : MonoBehaviour {

	private ILeaderboardService service;

	public static LeaderboardController Instance { get; private set;}


	#region Event Properties

	// Happens when we start syncing a specific event
	public static event System.Action<League, AbstractEvent> onSyncStart;
	// Happens when we have finished syncing a specific event
	public static event System.Action<League, AbstractEvent> onSyncComplete;
	// Happens when we have finished syncing all events
	public static event System.Action onSyncAllComplete;

	#endregion

	/// <summary>
	/// The first instance claims Instance and binds the service. Later ones remove only this
	/// component and leave their GameObject in place.
	/// </summary>
	void Awake() {
		// Deal with singleton
		if (Instance == null) {
			Instance = this;

			// Perform gameobject logic
			Init();
			BindEvents();
		} else {
			Destroy(this);
		}
	}

	/// <summary>
	/// A tie is never better in either order. Example: with Lowest, 9.5 against 10.0 gives true.
	/// </summary>
	public static bool isBetterScore(LeaderboardOrder order, float newValue, float oldValue) {
		if (order == LeaderboardOrder.Highest) {
			return newValue > oldValue;
						
		}
		else {
			return newValue < oldValue;
		}
	}

	/// <summary>
	/// The score is always submitted and synced. isNewHighscore reflects only the comparison with
	/// the locally stored best.
	/// </summary>
	public void Submit(EventResult result, out bool isNewHighscore) {
		Debug.Log("Submitting score for " + result.leagueEvent.id + " with value " + result.leaderboardValue);
		service.Submit(result.league, result.leagueEvent, result.leaderboardValue);
		service.Sync(result.league, result.leagueEvent);

		isNewHighscore = false;

		// if we don't have a highscore, then we just set it
		if (!ProfileManager.hasEventHighscore(result.league, result.leagueEvent)) {
			ProfileManager.SetEventHighscore(result.league, result.leagueEvent, result.leaderboardValue);
			isNewHighscore = true;
		}
		else {
			// We do have a highscore
			// is the current highscore better than our new score, given the leaderboard type?
			float highscore = ProfileManager.GetEventHighscore(result.league, result.leagueEvent);
			if (isBetterScore(result.leagueEvent.leaderboardOrder, result.leaderboardValue, highscore)) {
				isNewHighscore = true;
				ProfileManager.SetEventHighscore(result.league, result.leagueEvent, result.leaderboardValue);
			}
		}
	}

	public void Show(AbstractEvent leagueEvent) {
		service.Show(leagueEvent.leaderboardId);
	}
	
	/// <summary>
	/// Only the instance that claimed Instance unbinds and clears it.
	/// </summary>
	void OnDestroy() {
		if (Instance == this) {
			UnbindEvents();
			Instance = null;
		}
	}

	public bool isSupported {
		get {
			return service.isSupported;
		}
	}

	/// <summary>
	/// Needs a local best. With no cached friend best, any local best wins. An equal friend score
	/// means not king.
	/// </summary>
	public bool isKing(League activeLeague, AbstractEvent leagueEvent) {
		float? ourHighscore = null;
		float? friendHighscore = null;

		// Get our local highscore
		if (ProfileManager.hasEventHighscore(activeLeague, leagueEvent))
			ourHighscore = ProfileManager.GetEventHighscore(activeLeague, leagueEvent);

		// Get our cached friend score
		if (ProfileManager.hasFriendEventHighscore(activeLeague, leagueEvent))
			friendHighscore = ProfileManager.GetFriendEventHighscoreValue(activeLeague, leagueEvent);

		// If we don't have a highscore, then we are automatically not the king
		if (!ourHighscore.HasValue)
			return false;
		// If we don't have a friend highscore but we do have a highscore then we are the king
		if (!friendHighscore.HasValue)
			return true;

		// We have both a friend highscore and a highscore, compare them
		return isBetterScore(leagueEvent.leaderboardOrder, ourHighscore.Value, friendHighscore.Value);
	}

	/// <summary>
	/// Always the Play Game Services leaderboard, whatever the platform.
	/// </summary>
	private void Init() {
		service = new LeaderboardGooglePlay();
	}

	void Start () {}
	
	public Leaderboard GetLeaderboard(League league, AbstractEvent leagueEvent) {
		return service.Get(leagueEvent.leaderboardId);
	}

	private void BindEvents() {
		service.Enable();
		service.onSyncAllComplete += service_OnSyncAllComplete;
		service.onSyncComplete += service_OnSyncComplete;
		service.onSyncStart += service_OnSyncStart;
	}

	private void UnbindEvents() {
		service.Disable();
		service.onSyncComplete -= service_OnSyncComplete;
		service.onSyncAllComplete -= service_OnSyncAllComplete;
		service.onSyncStart -=service_OnSyncStart;
	}

	void service_OnSyncAllComplete ()
	{
		if (onSyncAllComplete != null)
			onSyncAllComplete();
	}

	void service_OnSyncStart (League league, AbstractEvent leagueEvent)
	{
		if (onSyncStart != null)
			onSyncStart(league, leagueEvent);
	}

	void service_OnSyncComplete (League league, AbstractEvent leagueEvent)
	{
		if (onSyncComplete != null)
			onSyncComplete(league, leagueEvent);
	}

	public bool isSyncingEvent(League league, AbstractEvent leagueEvent) {
		return service.isSyncingEvent(league, leagueEvent);
	}

	public void SyncAll() {
		service.SyncAll();
	}

	public void Sync(League league, AbstractEvent leagueEvent) {
		service.Sync(league, leagueEvent);
	}
}
