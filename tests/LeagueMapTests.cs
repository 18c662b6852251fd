using System;
using System.Collections.Generic;
using UnityEngine;

// The league map's nodes, connectors and details, driven through the league map screen.
public class LeagueMapTests
{
	public LeagueMapTests() { Host.Reset(); AndroidBillingService.TestReset(); PlayState.current = new PlayState(); }

	[Fact]
	public void MapMovesUnlocksOpensGatePaysChestAndLeadsOn()
	{
		GameSettings settings = ShopScene.Build();
		League l1 = settings.leagues[0];
		var l2 = new League { id = "l2", title = "L2" };
		settings.leagues.Add(l2);
		TitleUI title = MenuScene.Title(l1);
		LeagueNodeDetailsController details = title.leagueMapMenu.GetComponent<LeagueUIController>().details;

		var go = new GameObject("Map");
		EventNode n1 = SceneBuilder.Node<EventNode>(go, 0);
		EventNode n2 = SceneBuilder.Node<EventNode>(go, 1);
		GateNode gate = SceneBuilder.Node<GateNode>(go, 2);
		RewardNode chest = SceneBuilder.Node<RewardNode>(go, 3);
		LeagueNode next = SceneBuilder.Node<LeagueNode>(go, 4);
		n1.leagueEvent = l1.events[0];
		n2.leagueEvent = l1.events[1];
		gate.gateId = "gate";
		gate.openCost = 5;
		chest.reward = new Reward { rewardId = "chest", softCurrency = 100 };
		next.league = l2;
		LeagueMapController map = SceneBuilder.Map(go, n1, n2, gate, chest, next);
		new GameObject("Loader").AddComponent<LeagueMapLoader>().source = map;
		Host.Step(0.02f);
		TitleUI.LeagueMap();
		Assert.Equal("e1", details.title.text);
		Assert.Equal(ServiceManager.Localise("RACE"), details.actionText.text);

		// The next event is locked: the move is refused.
		MenuScene.Press("OnPressRight");
		Assert.Same(n1.controller, map.currentNode);

		// A finished race completes the event; selecting it again unlocks its neighbour.
		ProfileManager.SetEventResult(l1, l1.events[0], 2);
		MenuScene.Reselect(map);
		Assert.True(ProfileManager.isEventUnlocked(l1, l1.events[1]));
		MenuScene.Press("OnPressRight");
		Assert.Null(map.currentNode);
		Assert.Same(l1.events[1], PlayState.current.activeEvent);
		Host.Run(0.6f);
		Assert.Same(n2.controller, map.currentNode);

		// The gate wants 5 stars: 3 are refused, 6 open it and unlock the chest beyond.
		ProfileManager.SetEventResult(l1, l1.events[1], 1);
		MenuScene.Reselect(map);
		MenuScene.Move("OnPressRight");
		Assert.Same(gate.controller, map.currentNode);
		Assert.Equal(ServiceManager.Localise("LOCKED"), details.title.text);
		title.leagueMapMenu.GetComponent<LeagueUIController>().OnClick_Activate();
		DialogManager.current.OnClick_Button1();
		Assert.False(ProfileManager.isGateOpen(l1, "gate"));
		Assert.False(chest.isSelectable);
		ProfileManager.SetEventResult(l1, l1.events[0], 3);
		ProfileManager.SetEventResult(l1, l1.events[1], 3);
		title.leagueMapMenu.GetComponent<LeagueUIController>().OnClick_Activate();
		DialogManager.current.OnClick_Button1();
		Assert.True(ProfileManager.isGateOpen(l1, "gate"));
		Assert.True(chest.isSelectable);

		// The chest pays once, and claiming it unlocks the next league.
		MenuScene.Move("OnPressRight");
		title.leagueMapMenu.GetComponent<LeagueUIController>().OnClick_Activate();
		title.leagueMapMenu.GetComponent<LeagueUIController>().OnClick_Activate();
		Assert.Equal(100, ShopService.GetSoftCurrency());
		Assert.True(ProfileManager.isLeagueUnlocked(l2));
		Assert.Equal(ServiceManager.Localise("BONUS_CLAIMED"), details.title.text);

		// A tap on a node with no connector to this one glides there, and this one is deselected.
		var deselected = new List<NodeController>();
		map.onNodeDeselect += deselected.Add;
		map.Move(n2.controller);
		Host.Run(0.6f);
		Assert.Equal(new[] { chest.controller }, deselected);
		Assert.Same(n2.controller, map.currentNode);
		map.Move(chest.controller);
		Host.Run(0.6f);

		// The league node makes the next league current and leaves the map.
		MenuScene.Move("OnPressRight");
		title.leagueMapMenu.GetComponent<LeagueUIController>().OnClick_Activate();
		Assert.Same(l2, ProfileManager.GetCurrentLeague());
		Host.Run(0.5f);
		Assert.False(title.leagueMapMenu.gameObject.activeSelf);
		Assert.True(title.leagueSelectMenu.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EventNodeOpensPlaneSelectAskingOnceToReplayACompletedEvent()
	{
		GameSettings settings = ShopScene.Build();
		League l1 = settings.leagues[0];
		TitleUI title = MenuScene.Title(l1);
		var go = new GameObject("Map");
		EventNode n1 = SceneBuilder.Node<EventNode>(go, 0);
		n1.leagueEvent = l1.events[0];
		LeagueMapController map = SceneBuilder.Map(go, n1);
		new GameObject("Loader").AddComponent<LeagueMapLoader>().source = map;
		Host.Step(0.02f);
		TitleUI.LeagueMap();
		var ui = title.leagueMapMenu.GetComponent<LeagueUIController>();

		// Not yet complete: straight to plane select for the event, and back.
		ui.OnClick_Activate();
		Assert.False(DialogManager.isOpen);
		Host.Run(0.5f);
		Assert.True(title.planeSelectMenu.gameObject.activeSelf);
		Assert.False(title.leagueMapMenu.gameObject.activeSelf);
		Assert.Same(l1.events[0], PlayState.current.activeEvent);
		TitleUI.Back();
		Host.Run(0.5f);

		// Complete: a declined replay stays on the map; a confirmed one is not asked again.
		// The details then offer a replay and no summary; with no local best, none shows.
		ProfileManager.SetEventResult(l1, l1.events[0], 1);
		LeagueNodeDetailsController details = ui.details;
		Assert.True(details.summary.gameObject.activeSelf);
		ui.OnClick_Activate();
		DialogManager.current.OnClick_Button1();
		Host.Run(0.5f);
		Assert.True(title.leagueMapMenu.gameObject.activeSelf);
		Assert.Equal(ServiceManager.Localise("REPLAY"), details.actionText.text);
		Assert.False(details.summary.gameObject.activeSelf);
		Assert.False(details.localLeaderboard.gameObject.activeSelf);
		ui.OnClick_Activate();
		DialogManager.current.OnClick_Button2();
		Host.Run(0.5f);
		Assert.True(title.planeSelectMenu.gameObject.activeSelf);
		TitleUI.Back();
		Host.Run(0.5f);
		ui.OnClick_Activate();
		Assert.False(DialogManager.isOpen);
		Host.Run(0.5f);
		Assert.True(title.planeSelectMenu.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LeagueListFocusesKeepsNeighboursClickableAndConfirmsTheSelected()
	{
		GameSettings settings = ShopScene.Build();
		for (int i = 2; i <= 4; i++)
			settings.leagues.Add(new League { id = "l" + i, title = "L" + i });
		TitleUI title = MenuScene.Title(settings.leagues[0]);
		LeagueSelectUIController select = SceneBuilder.BuildLeagueSelect(title, settings.leagues);
		ControlLabel stars = select.starCount.GetComponent<ControlLabel>();
		var map = new GameObject("Map");
		EventNode node = SceneBuilder.Node<EventNode>(map, 0);
		node.leagueEvent = settings.leagues[0].events[0];
		new GameObject("Loader").AddComponent<LeagueMapLoader>().source = SceneBuilder.Map(map, node);
		settings.leagues[0].title = "L1";
		PlayState.current.activeEvent = settings.leagues[0].events[0];
		ProfileManager.SetEventResult(settings.leagues[0], settings.leagues[0].events[0], 2);
		List<LeagueButton> buttons = select.list.leagueButtons;

		// Opening focuses the default league: it and its one neighbour are clickable.
		Host.Step(0.02f);
		Host.Run(1.1f);
		LandingPlayButton play = select.GetComponentInChildren<LandingPlayButton>();
		Assert.Same(buttons[0], select.list.selected);
		Assert.Same(settings.leagues[0], PlayState.current.activeLeague);
		Assert.Equal(new[] { true, true, false, false }, buttons.ConvertAll(b => b.collider.enabled));
		Assert.Equal("2", stars.text);
		Assert.Equal("L1", play.leagueName.text);
		Assert.Equal("e1", play.eventName.text);

		// Next focuses the second, locked league; pressing it again is refused.
		select.list.Next();
		Assert.Equal(new[] { true, true, true, false }, buttons.ConvertAll(b => b.collider.enabled));
		Assert.Same(settings.leagues[1], PlayState.current.activeLeague);
		Assert.True(buttons[1].lockIcon.activeSelf);
		buttons[1].gameObject.SendMessage("OnClick");
		Assert.False(title.leagueMapMenu.gameObject.activeSelf);

		// Pressing the first focuses it; pressing it again confirms it and opens its map.
		buttons[0].gameObject.SendMessage("OnClick");
		Assert.Null(ProfileManager.GetCurrentLeague());
		buttons[0].gameObject.SendMessage("OnClick");
		Assert.Same(settings.leagues[0], ProfileManager.GetCurrentLeague());
		Assert.True(title.leagueMapMenu.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}
}

// The example's title screens for a league of the test's own, and the map's presses.
static class MenuScene
{
	/// <summary>
	/// The league is active, each of its events has a track, and the title screens are the example's.
	/// </summary>
	public static TitleUI Title(League league)
	{
		PlayState.current.activeLeague = league;
		foreach (AbstractEvent e in league.events)
		{
			var track = new GameObject(e.id);
			track.SetActive(false);
			e.track = track.AddComponent<Track>();
		}
		new GameObject("Leaderboards").AddComponent<LeaderboardController>();
		return SceneBuilder.BuildTitleScreens();
	}

	/// <summary>
	/// The map is shown again, as after a race: it refreshes and selects the saved node.
	/// </summary>
	public static void Reselect(LeagueMapController map)
	{
		map.gameObject.SetActive(false);
		map.gameObject.SetActive(true);
	}

	/// <summary>
	/// A direction press reaches the league map screen.
	/// </summary>
	public static void Press(string message)
	{
		TitleUI.Instance.leagueMapMenu.gameObject.SendMessage(message);
	}

	/// <summary>
	/// A direction press, then the move runs to its end.
	/// </summary>
	public static void Move(string message)
	{
		Press(message);
		Host.Run(0.6f);
	}
}
