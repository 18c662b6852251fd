using UnityEngine;

// The race HUD follows the race: countdown, panels by event type, laps and messages, the
// king panel, the event details' tutorial hint, pause and the overlay.
public class HudTests
{
	public HudTests() { Host.Reset(); StringTableManager.loaded = false; }

	// The race scene of the league's event at index, with its HUD; the first frame starts the race.
	// The services start a frame ahead, as at launch, so the player's language is current.
	static RaceController BuildRace(int eventIndex, out HUDController hud)
	{
		AbstractEvent e;
		RaceController rc = RaceTests.Scene(eventIndex, out e);
		hud = Object.FindObjectOfType<HUDController>();
		return rc;
	}

	static bool Shown<T>(HUDController hud) where T : Component
	{
		return hud.FindComponentInChildren<T>(AMExtensions.SearchMode.Deep).GetComponent<TweenToggle>().isShown;
	}

	[Fact]
	public void ClassicRaceHudCountsDownShowsLapsAndTheFinalLap()
	{
		HUDController hud;
		RaceController rc = BuildRace(0, out hud);
		((ClassicRaceEvent)PlayState.current.activeEvent).laps = 2;
		ControlLabel count = hud.GetComponentInChildren<CountdownHUD>().label;
		LapCountHUD laps = hud.GetComponentInChildren<LapCountHUD>();
		MessageController upper = hud.GetComponentInChildren<MessageHUD>().upperMessage;
		TweenToggle pause = hud.GetComponentInChildren<PauseHUD>().GetComponentInChildren<TweenToggle>();

		// Loaded: pause and event details show, the race panels wait.
		Host.Step(1f / 60f);
		Assert.Equal(RaceControllerState.PreStart, rc.state);
		Assert.True(pause.isShown);
		Assert.True(Shown<EventDetailsHUD>(hud));
		Assert.False(Shown<LapCountHUD>(hud));

		// The countdown runs 3, 2, 1 before racing, with the details hidden.
		while (rc.state != RaceControllerState.Countdown && Time.time < 10f) Host.Step(1f / 60f);
		Assert.Equal("3", count.text);
		Assert.False(Shown<EventDetailsHUD>(hud));
		Host.Run(1.5f);
		Assert.Equal("2", count.text);
		Assert.Equal(RaceControllerState.Countdown, rc.state);
		Host.Run(1.6f);
		Assert.Equal(RaceControllerState.Racing, rc.state);
		Assert.Equal(Localization.Get(LanguageKeys.TakeOff), count.text);

		// Racing: the classic race panels and the common ones show, not the other types'.
		Assert.True(Shown<LapCountHUD>(hud) && Shown<RacePositionHUD>(hud) && Shown<RaceProgressHUD>(hud));
		Assert.True(Shown<ClassicRaceHUD>(hud) && Shown<AbilityHUD>(hud));
		Assert.True(Shown<CoinCountHUD>(hud) && Shown<SpeedHUD>(hud) && Shown<MessageHUD>(hud));
		Assert.False(Shown<TimeTrialHUD>(hud) || Shown<TimeExtensionHUD>(hud) || Shown<TimeExtensionProgressHUD>(hud));
		Assert.Same(hud.GetComponent<ControlGroup>(), ControlGroup.focused);
		Assert.Equal("2", laps.lapCount.text);

		// The lap label follows the player's laps; the last lap brings the final-lap message.
		Racer player = rc.Player;
		while (player.CurrentLap < 1 && Time.time < 20f) Host.Step(1f / 60f);
		Assert.Equal("1", laps.lapCurrent.text);
		Assert.False(upper.gameObject.activeSelf);
		while (player.CurrentLap < 2 && Time.time < 60f) Host.Step(1f / 60f);
		Assert.Equal("2", laps.lapCurrent.text);
		Assert.True(upper.gameObject.activeSelf);
		Assert.Equal("FINAL LAP", upper.label.text);
		Assert.Equal(50, upper.label.fontSize);
		// Just over half the race flown; every racer registered has its place marker.
		Host.Run(1f);
		Assert.InRange(hud.GetComponentInChildren<RaceProgressHUD>().bar.value, 0.5f, 0.6f);
		Assert.Equal(rc.racers.Count, hud.GetComponentInChildren<PlacementMarkerManager>().GetComponentsInChildren<ControlLabel>().Length);

		// At the end the pause button, the race panels and the player's controls go.
		while (rc.state != RaceControllerState.Finished && Time.time < 120f) Host.Step(1f / 60f);
		Assert.Equal(RaceControllerState.Finished, rc.state);
		Assert.False(pause.isShown);
		Assert.False(Shown<LapCountHUD>(hud) || Shown<SpeedHUD>(hud));
		Assert.False(hud.FindComponentInChildren<DeviceControls>(AMExtensions.SearchMode.Deep).gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TimeGateHitFlashesTheOverlayAndShowsItsMessage()
	{
		HUDController hud;
		RaceController rc = BuildRace(2, out hud);
		while (rc.state != RaceControllerState.Racing && Time.time < 10f) Host.Step(1f / 60f);
		Assert.True(Shown<TimeExtensionHUD>(hud) && Shown<TimeExtensionProgressHUD>(hud));
		Assert.False(Shown<LapCountHUD>(hud) || Shown<RacePositionHUD>(hud));
		Host.Step(1f / 60f);
		Assert.Equal(RaceState.current.timeLeft.ToString("0.0"), hud.GetComponentInChildren<TimeExtensionHUD>().timeLeft.text);

		// A hit flashes the overlay for the gate's duration and shows the time gained.
		Material overlay = OverlayController.Instance.material;
		Assert.Equal(Color.clear, overlay.color);
		Object.FindObjectOfType<TimeGate>().OnGateHit(null);
		Assert.Equal(Color.white, overlay.color);
		MessageController upper = hud.GetComponentInChildren<MessageHUD>().upperMessage;
		Assert.Equal("+4 Seconds", upper.label.text);
		Assert.Equal(30, upper.label.fontSize);
		Host.Run(0.6f);
		Assert.Equal(Color.clear, overlay.color);
		Assert.Empty(Host.Exceptions);
		// The race is left unfinished: its event lets go of the static events.
		rc.currentEvent.ExitEvent();
	}

	[Fact]
	public void KingPanelShowsThePlayersBestOrTheFriends()
	{
		HUDController hud;
		BuildRace(0, out hud);
		KingHUD king = hud.GetComponentInChildren<KingHUD>();
		League league = PlayState.current.activeLeague;
		AbstractEvent race = PlayState.current.activeEvent;

		// With neither score the panel hides.
		king.Show();
		Assert.False(king.GetComponent<TweenToggle>().isShown);

		// A best of the player's own with no friend's: the player is king.
		ProfileManager.SetEventHighscore(league, race, 40f);
		king.Show();
		Assert.True(king.GetComponent<TweenToggle>().isShown);
		Assert.Equal(ServiceManager.Localise(LanguageKeys.YourBest, null), king.playerName.text);
		Assert.Equal(race.FormatScore(40f), king.value.text);

		// A faster friend (lowest time wins) takes the panel, by stored name without player data.
		ProfileManager.SetFriendEventHighscore(league, race, "friend1", "Ann", 35f);
		king.Show();
		Assert.Equal("Ann", king.playerName.text);
		Assert.Equal(race.FormatScore(35f), king.value.text);
		Assert.False(king.avatar.GetComponent<UITexture>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EventDetailsChooseOneTutorialHint()
	{
		HUDController hud;
		RaceController rc = BuildRace(0, out hud);
		EventDetailsHUD details = hud.GetComponentInChildren<EventDetailsHUD>();
		System.Func<string> current = () => details.tutText.gameObject.activeSelf && !details.nonTutInfo.activeSelf ? details.tutText.text : null;
		// Each enable is one showing of the panel, as on a race scene load.
		System.Func<string> hint = () =>
		{
			details.gameObject.SetActive(false);
			details.gameObject.SetActive(true);
			return current();
		};

		// The scene's load showed the first classic race's hint.
		Assert.Equal("Fly over a power-up pad to get a power-up.", current());
		Assert.Equal(Localization.Get("EVENT_CLASSIC_RACE"), details.eventTypeLabel.text);
		Assert.Equal(rc.currentEvent.track.name, details.trackNameLabel.text);
		// No upgrade on the active plane.
		Assert.Equal("Upgrade your plane to fly better.", hint());
		// League three's planes before league two's; the power-up hint every third classic race.
		ProfileManager.UnlockLeague(details.leagueTwo);
		ProfileManager.UnlockLeague(details.leagueThree);
		Assert.Equal("New planes wait for you in league 3.", hint());
		Assert.Equal("Fly over a power-up pad to get a power-up.", hint());
		// Owning a plane of the list drops that league's hint.
		ProfileManager.UnlockVehicle(PlayState.current.activeVehicle);
		details.l3Planes = new[] { PlayState.current.activeVehicle };
		Assert.Equal("New planes wait for you in league 2.", hint());
		details.l2Planes = details.l3Planes;
		ProfileManager.UnlockUpgrade(PlayState.current.activeVehicle, StatType.Handling, true);
		details.chanceOfShowingNoAdsTut = 1f;
		Assert.Equal("Buy any plane and the ads are gone.", hint());
		// The count stops at 13, and a player who paid never sees the no-ads hint.
		PlayerPrefs.SetInt("shownPUtut", 13);
		ProfileManager.SpentCashDontShowAds = true;
		Assert.Null(hint());
		Assert.False(details.tutorialTexture.gameObject.activeSelf);

		// A time extension shows its hint on its first three runs only.
		AbstractEvent extension = PlayState.current.activeLeague.events[2];
		extension.track = rc.currentEvent.track;
		rc.currentEvent = extension;
		Assert.Equal("Fly through the gates to add time.", hint());
		Assert.Equal("Fly through the gates to add time.", hint());
		Assert.Equal("Fly through the gates to add time.", hint());
		Assert.Null(hint());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BoostScreenAnswersOnceAndHidesTheDetails()
	{
		HUDController hud;
		// The offer comes before the countdown; the race waits here.
		BuildRace(0, out hud).preStartTime = 60f;
		Host.Step(1f / 60f);
		BoostScreen boost = hud.GetComponentInChildren<BoostScreen>();
		System.Collections.Generic.List<bool> answers = new System.Collections.Generic.List<bool>();

		// The player's choice closes the screen and reaches the caller once.
		hud.ShowBoostScreen(answers.Add);
		Assert.True(boost.GetComponent<TweenToggle>().isShown);
		Assert.False(Shown<EventDetailsHUD>(hud));
		boost.OnClick_Boost();
		boost.OnClick_Skip();
		Assert.Equal(new[] { true }, answers);
		Assert.False(boost.GetComponent<TweenToggle>().isShown);

		// Left alone the offer times out as declined; hidden by the caller it answers nothing.
		hud.ShowBoostScreen(answers.Add);
		Host.Run(boost.timeout + 0.1f);
		Assert.Equal(new[] { true, false }, answers);
		hud.ShowBoostScreen(answers.Add);
		hud.HideBoostScreen();
		Host.Run(boost.timeout + 0.1f);
		Assert.Equal(2, answers.Count);
		Assert.Empty(Host.Exceptions);
	}
}
