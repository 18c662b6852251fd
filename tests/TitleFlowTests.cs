using System.Collections.Generic;
using UnityEngine;

// The title flow as a new player walks it, pressing only the menus' own
// handlers: league list, league map, plane select, race, event over and back to the map.
public class TitleFlowTests : System.IDisposable
{
	public TitleFlowTests()
	{
		Host.Reset();
		AndroidBillingService.TestReset();
		Prime31.PlayGameServices.TestReset();
		PlayState.current = new PlayState();
		StringTableManager.loaded = false;
		Localization.language = null;
		RaceController.OnPlayerSpawned += Autopilot;
	}

	public void Dispose()
	{
		RaceController.OnPlayerSpawned -= Autopilot;
		PlayState.current = new PlayState();
	}

	static void Autopilot(Racer racer)
	{
		racer.gameObject.AddComponent<AIControls>();
	}

	/// <summary>
	/// The example's launch with a second league and its plane, then the title scene loads.
	/// </summary>
	static GameSettings Launch()
	{
		GameSettings settings = SceneBuilder.Launch();
		var tube = new GameObject("Tube");
		tube.SetActive(false);
		Object.DontDestroyOnLoad(tube);
		var l2 = new League { id = "league2", title = "LEAGUE_2" };
		l2.events.Add(new TimeTrialEvent { id = "tt2", track = tube.AddComponent<Track>() });
		settings.leagues.Add(l2);
		Vehicle third = SceneBuilder.BuildVehicle("Plane 3");
		settings.vehicleClasses.Add(new VehicleClass { vehicles = new[] { third }, defaultVehicle = third });
		Application.LoadLevel(TitleUI.SceneName);
		Host.Step(0.02f);
		return settings;
	}

	static void PressLeague(int i)
	{
		TitleUI.Instance.leagueSelectMenu.GetComponent<LeagueSelectUIController>().list.leagueButtons[i].gameObject.SendMessage("OnClick");
		Host.Run(0.5f);
	}

	static LeagueUIController Map()
	{
		return TitleUI.Instance.leagueMapMenu.GetComponent<LeagueUIController>();
	}

	static PlaneSelectController PlaneSelect()
	{
		Map().OnClick_Activate();
		Host.Run(0.5f);
		Assert.True(TitleUI.Instance.planeSelectMenu.gameObject.activeSelf);
		return TitleUI.Instance.planeSelectMenu.GetComponent<PlaneSelectController>();
	}

	// Presses plane select's race button and plays the race, once loaded, to its end.
	static void Race(PlaneSelectController controller)
	{
		controller.rootPanel.GetComponent<PlanePanelRoot>().OnClick_Race();
		Host.Run(1f);
		RaceController rc = RaceController.Instance;
		Assert.NotNull(rc);
		for (int i = 0; i < 120 * 60 && rc.state != RaceControllerState.Finished; i++) Host.Step(1f / 60f);
	}

	[Fact]
	public void ListMapPlaneSelectBuyUpgradeRaceAndContinueBackToTheLeaguesMap()
	{
		ShopService.AddSoftCurrency(2100);
		Prime31.PlayGameServices.TestSignIn("me", "Me");
		Prime31.PlayGameServices.TestAddFriendScore("leaderboard.ClassicRace", "ann", "Ann", 90000);
		AndroidBillingService.TestAddProduct("store.Plane 2iap", "1.99", "USD");
		GameSettings settings = Launch();
		League l1 = settings.leagues[0];
		Vehicle second = settings.vehicleClasses[0].vehicles[1];
		second.upgradeSpeedPrice = new PricingTier { value = 100 };
		second.upgradeSpeedStats.enginePower = 5f;

		// The list opens on league 1, and confirming it shows league 1's map, in English.
		Assert.Same(l1, TitleUI.Instance.leagueSelectMenu.GetComponent<LeagueSelectUIController>().list.selected.league);
		PressLeague(0);
		Assert.True(TitleUI.Instance.leagueMapMenu.gameObject.activeSelf);
		Assert.Equal("Ring", Map().details.title.text);
		Assert.Equal("Race", Map().details.actionText.text);

		// The event opens plane select on league 1's planes; plane 2, with its store price, is
		// bought with coins.
		PlaneSelectController controller = PlaneSelect();
		controller.rootPanel.GetComponent<PlanePanelRoot>().OnClick_Skins();
		PlanePanelSelect panel = controller.skinsPanel.GetComponent<PlanePanelSelect>();
		panel.OnPress_Next();
		Host.Run(0.6f);
		Assert.Same(second, PlayState.current.activeVehicle);
		Assert.Equal("1.99", panel.realprice.text);
		panel.OnPress_Buy();
		DialogManager.current.OnClick_Button2();
		DialogManager.current.OnClick_Button1();
		Assert.True(ProfileManager.isVehicleUnlocked(second));

		// Its speed upgrade is bought on the upgrade panel, which shows it.
		controller.Back();
		controller.rootPanel.GetComponent<PlanePanelRoot>().OnClick_Upgrade();
		PlanePanelUpgrade upgrade = controller.upgradePanel.GetComponent<PlanePanelUpgrade>();
		upgrade.OnClick_Speed();
		DialogManager.current.OnClick_Button2();
		Assert.True(ProfileManager.isUpgradeUnlocked(second, StatType.Speed));
		Assert.Equal(55f, upgrade.statPanel.speed.value);

		// Race: the race scene loads after the fade and runs to the event-over menu.
		controller.Back();
		Race(controller);
		Assert.True(ProfileManager.isEventPlayed(l1, l1.events[0]));

		// The event-over menu opens on the event's leaderboard, with the score just submitted.
		EventOverUIController over = UIMenuRoot.Global.GetComponentInChildren<EventOverUIController>();
		Assert.True(over.gameObject.activeSelf);
		Host.Run(1.1f);
		Assert.True(over.leaderboard.panel.enabled);
		string[] names = System.Array.ConvertAll(over.leaderboard.grid.GetComponentsInChildren<ControlLabel>(), l => l.text);
		Assert.Contains("Ann", names);
		Assert.Contains("Me", names);

		// Continue returns to the title scene, on league 1's map, in English from its first frame.
		over.OnClick_Continue();
		Host.Step(0.02f);
		Assert.True(TitleUI.Instance.leagueMapMenu.gameObject.activeSelf);
		Assert.Equal("Ring", Map().details.title.text);
		Assert.Equal("Replay", Map().details.actionText.text);

		// The next event, the time trial, played to the end: the map reopens on it, not on a node
		// that league 2's map chose while the title loaded.
		Map().gameObject.SendMessage("OnPressRight");
		Host.Run(0.6f);
		Race(PlaneSelect());
		Host.Run(1.1f);
		UIMenuRoot.Global.GetComponentInChildren<EventOverUIController>().OnClick_Continue();
		Host.Step(0.02f);
		Assert.Same(l1.events[1], PlayState.current.activeEvent);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LeagueNodeCompletesItsNeighboursUnderItsOwnLeagueAndTheNextShowsItsMapAndPlanes()
	{
		GameSettings settings = Launch();
		League l1 = settings.leagues[0], l2 = settings.leagues[1];
		foreach (AbstractEvent e in l1.events)
			ProfileManager.SetEventResult(l1, e, 1);
		PressLeague(0);
		// League 1's plane select first, for its finished event once its replay is confirmed.
		Map().OnClick_Activate();
		DialogManager.current.OnClick_Button2();
		Host.Run(0.5f);
		TitleUI.Instance.planeSelectMenu.GetComponent<PlaneSelectController>().rootPanel.GetComponent<PlanePanelRoot>().OnClick_Back();
		Host.Run(0.5f);

		// Past league 1's finished events, the way to league 2 completes its neighbour under league
		// 1 alone; then the list shows league 2.
		for (int i = 0; i < l1.events.Count; i++)
		{
			Map().gameObject.SendMessage("OnPressRight");
			Host.Run(0.6f);
		}
		Map().OnClick_Activate();
		Assert.True(ProfileManager.isLeagueUnlocked(l2));
		Assert.False(ProfileManager.isEventUnlocked(l2, l1.events[2]));
		Host.Run(0.5f);
		Assert.Same(l2, PlayState.current.activeLeague);

		// League 2 shows its own map, and its event opens plane select on its own planes.
		PressLeague(1);
		Assert.Equal("Tube", Map().details.title.text);
		PlaneCarrossel carrossel = PlaneSelect().skinsPanel.GetComponent<PlanePanelSelect>().carrossel;
		Assert.Same(settings.vehicleClasses[1].vehicles[0], PlayState.current.activeVehicle);
		Assert.Same(PlayState.current.activeVehicle, carrossel.currentVehicle);
		Assert.False(carrossel.currentVehicle.isLocked);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PauseMenuResumesTheRaceAndQuitReturnsToTheMapWithNoResultStored()
	{
		GameSettings settings = Launch();
		League l1 = settings.leagues[0];
		PressLeague(0);
		PlaneSelect().rootPanel.GetComponent<PlanePanelRoot>().OnClick_Race();
		Host.Run(5f);
		RaceController rc = RaceController.Instance;
		Assert.Equal(RaceControllerState.Racing, rc.state);

		// Resume closes the pause menu and the race goes on.
		rc.PauseRace();
		UIMenuController pause = UIMenuRoot.Global.GetComponentInChildren<PauseUIController>().GetComponent<UIMenuController>();
		Assert.True(pause.gameObject.activeSelf);
		float distance = rc.Player.DistanceTravelled;
		pause.GetComponent<PauseUIController>().OnClick_Resume();
		Host.Run(0.5f);
		Assert.False(pause.gameObject.activeSelf);
		Assert.True(rc.Player.DistanceTravelled > distance);

		// Quit records the run as quit, so nothing is stored, and the title opens on league 1's map.
		rc.PauseRace();
		pause.GetComponent<PauseUIController>().OnClick_Quit();
		Host.Step(0.02f);
		Assert.True(PlayState.current.eventResult.wasQuit);
		Assert.False(ProfileManager.isEventPlayed(l1, l1.events[0]));
		Assert.True(TitleUI.Instance.leagueMapMenu.gameObject.activeSelf);
		Assert.Equal("Ring", Map().details.title.text);
		Assert.Empty(Host.Exceptions);
	}
}
