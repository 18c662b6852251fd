/*
 * Map node bound to one league event, with all progress read from and written to ProfileManager
 * under the active league in PlayState.current. Refresh and SetDetails turn that progress into
 * stars, crown, new-marker and detail panel content on the node's controller. While enabled, the
 * node listens for leaderboard sync start and end for its own event and refreshes, and isLoading
 * reports whether such a sync is running. Activate opens plane selection, and SiblingComplete
 * unlocks this event once a neighbour is completed.
 */
using UnityEngine;

public class EventNode : NodeBehaviour
{
	public AbstractEvent leagueEvent;

	void Start(){
	
	}

	public override bool isSelectable{
		get{
			// Unlocking is stored per league and event, so the same event can be locked in one
			// league and unlocked in another.
			return ProfileManager.isEventUnlocked(PlayState.current.activeLeague, leagueEvent);
		}
	}

	public override void Regenerate (NodeController controller){
		// nop
	}

	public override string id{
		get{
			return leagueEvent.id;
		}
	}

	public override bool isComplete{
		get{
			return ProfileManager.isEventComplete(PlayState.current.activeLeague, leagueEvent);
		}
	}

	public override void Refresh(){
		var isPlayed = ProfileManager.isEventPlayed(PlayState.current.activeLeague, leagueEvent);
		var eventResult = ProfileManager.GetEventResult(PlayState.current.activeLeague, leagueEvent);

		// Stars are hidden while the node is selected, presumably because the details panel shows
		// them instead. The crown needs both a stored result and king status on the leaderboard.
		controller.stars.SetStarValue(eventResult);
		controller.stars.Show(!controller.isSelected, false);
		controller.ShowCrown(eventResult != null && LeaderboardController.Instance.isKing(PlayState.current.activeLeague, leagueEvent));

		if(!isPlayed){
			controller.MarkAsNew();
		}
	}

	public override void SiblingComplete(){
		// The unlock check makes this run once, so the node is only marked new the first time a
		// sibling completes.
		if(!ProfileManager.isEventUnlocked(PlayState.current.activeLeague, leagueEvent)){
			ProfileManager.UnlockEvent(PlayState.current.activeLeague, leagueEvent);
			controller.MarkAsNew(true);
		}
	}

	public override void Activate (){
		// The replay dialog appears only for a completed event that has not yet been confirmed.
		// The confirmation is saved before plane select, so later replays go straight through.
		if(ProfileManager.isEventComplete(PlayState.current.activeLeague, leagueEvent) && !ProfileManager.hasEventReplayConfirm(PlayState.current.activeLeague, leagueEvent)){
			Dialogs.ReplayRace(() => {
				ProfileManager.SetReplayConfirm(PlayState.current.activeLeague, leagueEvent);

				TitleUI.PlaneSelect(leagueEvent, false);
			});
		}
		else{
			TitleUI.PlaneSelect(leagueEvent, false);
		}
	}

	public override void Select (){
		PlayState.current.SetActiveEvent(leagueEvent);
	}

	public override void ShowLeaderboard(){
		LeaderboardController.Instance.Show(leagueEvent);
	}

	public override void SetDetails (LeagueNodeDetailsController detailsController){
		var isPlayed = ProfileManager.isEventPlayed(PlayState.current.activeLeague, leagueEvent);	

		detailsController.SetIcon(leagueEvent.iconSprite, leagueEvent.iconSpriteWidth, leagueEvent.iconSpriteHeight);
		detailsController.SetTitle(leagueEvent.track.name, LanguageKeys.Get(leagueEvent.EventType));

		// A missing result counts as None, which picks the Race label. Any stored result picks
		// Replay.
		var eventResult = ProfileManager.GetEventResult(PlayState.current.activeLeague, leagueEvent) ?? EventResultType.None;
		detailsController.SetActionText(eventResult == EventResultType.None ? LanguageKeys.Race : LanguageKeys.Replay, true);

		detailsController.SetStarResult(ProfileManager.GetEventResult(PlayState.current.activeLeague, leagueEvent));
		
		// Played events show online and local leaderboards, with a null local string when no
		// highscore is stored. Unplayed events show the event summary instead.
		if(isPlayed){
			detailsController.SetOnlineLeaderboard(PlayState.current.activeLeague, leagueEvent);

			string highscoreString = null;
			if(ProfileManager.hasEventHighscore(PlayState.current.activeLeague, leagueEvent)){
				var highscore = ProfileManager.GetEventHighscore(PlayState.current.activeLeague, leagueEvent);
				highscoreString = leagueEvent.FormatScore(highscore);
			}

			detailsController.SetLocalLeaderboard(highscoreString);
		}
		else{
			detailsController.SetEventSummary(PlayState.current.activeLeague, leagueEvent);
		}
	}

	private void OnEnable(){
		// Subscriptions are paired with OnDisable so a disabled node gets no sync callbacks. The
		// refresh afterwards brings the display up to date on every enable.
		LeaderboardController.onSyncStart += LeaderboardController_onSyncStart;
		LeaderboardController.onSyncComplete += LeaderboardController_onSyncComplete;

		controller.Refresh();
	}

	private void OnDisable(){
		LeaderboardController.onSyncStart -= LeaderboardController_onSyncStart;
		LeaderboardController.onSyncComplete -= LeaderboardController_onSyncComplete;
	}

	private void LeaderboardController_onSyncComplete (League syncLeague, AbstractEvent syncLeagueEvent){
		// Compares ids rather than object references, so events for other leagues or events are
		// ignored.
		if(syncLeague.id == PlayState.current.activeLeague.id && syncLeagueEvent.id == this.leagueEvent.id){
			controller.Refresh();
		}
	}

	private void LeaderboardController_onSyncStart (League syncLeague, AbstractEvent syncLeagueEvent){
		if(syncLeague.id == PlayState.current.activeLeague.id && syncLeagueEvent.id == this.leagueEvent.id){
			controller.Refresh();
		}
	}

	public override bool useStars{
		get { return true; }
	}

	public override bool useStarCost{
		get { return false; }
	}

	public override bool useLeaderboards{
		get{ return true; }
	}

	public override bool isLoading{
		get {
			return LeaderboardController.Instance.isSyncingEvent(
				PlayState.current.activeLeague,
				leagueEvent
				);
		}
	}
}
