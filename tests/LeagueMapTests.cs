using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// Job 8: the league map's nodes, connectors and details, driven through the league map screen.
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
		EventNode n1 = MenuScene.Node<EventNode>(go, 0);
		EventNode n2 = MenuScene.Node<EventNode>(go, 1);
		GateNode gate = MenuScene.Node<GateNode>(go, 2);
		RewardNode chest = MenuScene.Node<RewardNode>(go, 3);
		LeagueNode next = MenuScene.Node<LeagueNode>(go, 4);
		n1.leagueEvent = l1.events[0];
		n2.leagueEvent = l1.events[1];
		gate.gateId = "gate";
		gate.openCost = 5;
		chest.reward = new Reward { rewardId = "chest", softCurrency = 100 };
		next.league = l2;
		LeagueMapController map = MenuScene.Map(go, n1, n2, gate, chest, next);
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
		MenuScene.Move(map, "OnPressRight");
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
		MenuScene.Move(map, "OnPressRight");
		title.leagueMapMenu.GetComponent<LeagueUIController>().OnClick_Activate();
		title.leagueMapMenu.GetComponent<LeagueUIController>().OnClick_Activate();
		Assert.Equal(100, ShopService.GetSoftCurrency());
		Assert.True(ProfileManager.isLeagueUnlocked(l2));
		Assert.Equal(ServiceManager.Localise("BONUS_CLAIMED"), details.title.text);

		// The league node makes the next league current and leaves the map.
		MenuScene.Move(map, "OnPressRight");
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
		EventNode n1 = MenuScene.Node<EventNode>(go, 0);
		n1.leagueEvent = l1.events[0];
		LeagueMapController map = MenuScene.Map(go, n1);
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
		LandingPlayButton play;
		LeagueSelectUIController select = MenuScene.LeagueSelect(title, settings.leagues, out play);
		ControlLabel stars = select.starCount.GetComponent<ControlLabel>();
		var map = new GameObject("Map");
		EventNode node = MenuScene.Node<EventNode>(map, 0);
		node.leagueEvent = settings.leagues[0].events[0];
		new GameObject("Loader").AddComponent<LeagueMapLoader>().source = MenuScene.Map(map, node);
		settings.leagues[0].title = "L1";
		PlayState.current.activeEvent = settings.leagues[0].events[0];
		ProfileManager.SetEventResult(settings.leagues[0], settings.leagues[0].events[0], 2);
		List<LeagueButton> buttons = select.list.leagueButtons;

		// Opening focuses the default league: it and its one neighbour are clickable.
		Host.Step(0.02f);
		Host.Run(1.1f);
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

// What the title scene, its menus and a league map scene hold, built in code.
static class MenuScene
{
	public static T Child<T>(GameObject parent, string name) where T : Component
	{
		return (T)Child(parent, name, typeof(T));
	}

	static Component Child(GameObject parent, string name, Type type)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent(type);
	}

	/// <summary>
	/// Gives every unset widget, label, button, tween and object field of target a child of its own.
	/// </summary>
	public static void Fill(object target, GameObject parent)
	{
		foreach (FieldInfo f in target.GetType().GetFields())
		{
			Type t = f.FieldType;
			if (f.GetValue(target) != null) continue;
			if (t == typeof(GameObject))
				f.SetValue(target, Child<Transform>(parent, f.Name).gameObject);
			else if (t == typeof(GameObject[]))
				f.SetValue(target, new[] { Child<Transform>(parent, f.Name).gameObject, Child<Transform>(parent, f.Name).gameObject, Child<Transform>(parent, f.Name).gameObject });
			else if (typeof(UIWidget).IsAssignableFrom(t) || typeof(ControlLabel).IsAssignableFrom(t) || t == typeof(ControlButton)
				|| t == typeof(TweenToggle) || t == typeof(LeagueNodeStars) || t == typeof(LeagueStarCost) || t == typeof(PlaneStatPanel))
			{
				Component c = Child(parent, f.Name, t);
				f.SetValue(target, c);
				if (c is LeagueNodeStars || c is LeagueStarCost)
					c.gameObject.AddComponent<TweenToggle>();
				Fill(c, c.gameObject);
			}
		}
	}

	/// <summary>
	/// The UI root with its fader, and the title screens under it; the league map screen has its
	/// details panel. The league list opens on the first frame.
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
		return Title();
	}

	/// <summary>
	/// The title screens under a UI root of their own.
	/// </summary>
	public static TitleUI Title()
	{
		GameObject go = Child<Transform>(Root().gameObject, "Title").gameObject;
		TitleUI title = go.AddComponent<TitleUI>();
		title.leagueSelectMenu = Menu(go, "League Select");
		title.leagueMapMenu = Menu(go, "League Map");
		title.planeSelectMenu = Menu(go, "Plane Select");
		var ui = title.leagueMapMenu.gameObject.AddComponent<LeagueUIController>();
		ui.details = Child<LeagueNodeDetailsController>(ui.gameObject, "Details");
		Fill(ui.details, ui.details.gameObject);
		return title;
	}

	/// <summary>
	/// The league list screen: a button for each league, the star count and the play button.
	/// </summary>
	public static LeagueSelectUIController LeagueSelect(TitleUI title, List<League> leagues, out LandingPlayButton play)
	{
		GameObject menu = title.leagueSelectMenu.gameObject;
		var select = menu.AddComponent<LeagueSelectUIController>();
		select.list = Child<LeagueList>(menu, "List");
		select.list.leagueButtons = new List<LeagueButton>();
		foreach (League league in leagues)
		{
			var button = Child<LeagueButton>(select.list.gameObject, league.id);
			button.gameObject.AddComponent<BoxCollider>();
			button.league = league;
			Fill(button, button.gameObject);
			select.list.leagueButtons.Add(button);
		}
		select.starCount = Child<StarCount>(menu, "Stars");
		select.starCount.count = select.starCount.gameObject.AddComponent<ValueTicker>();
		select.starCount.gameObject.AddComponent<ControlLabel>();
		play = Child<LandingPlayButton>(menu, "Play");
		Fill(play, play.gameObject);
		return select;
	}

	public static UIMenuRoot Root(params MenuType[] menus)
	{
		var go = new GameObject("UI Root");
		UIMenuRoot root = go.AddComponent<UIMenuRoot>();
		root.fader = Child<ScreenFader>(go, "Fader");
		root.fader.curtain = Child<UISprite>(root.fader.gameObject, "Curtain");
		root.menus = new UIMenuController[menus.Length];
		for (int i = 0; i < menus.Length; i++)
		{
			root.menus[i] = Menu(go, menus[i].ToString());
			root.menus[i].type = menus[i];
		}
		return root;
	}

	public static UIMenuController Menu(GameObject parent, string name)
	{
		GameObject go = Child<Transform>(parent, name).gameObject;
		go.SetActive(false);
		UIMenuController menu = go.AddComponent<UIMenuController>();
		go.AddComponent<MenuTweenBinding>().tween = go.AddComponent<TweenToggle>();
		return menu;
	}

	/// <summary>
	/// A node in column col of the map's first row, inactive until Map links and wakes it.
	/// </summary>
	public static T Node<T>(GameObject map, int col) where T : NodeBehaviour
	{
		GameObject go = Child<Transform>(map, "Node" + col).gameObject;
		go.SetActive(false);
		go.transform.localPosition = new Vector3(col * LeagueMapController.CellSize, 0, 0);
		T behaviour = go.AddComponent<T>();
		NodeController node = go.GetComponent<NodeController>();
		node.col = col;
		node.arrowFloatCurve = AnimationCurve.Linear(0, 0, 1, 1);
		node.graphics = new NodeController.Graphics();
		Fill(node.graphics, go);
		Fill(node, go);
		node.loadingCrown = null;
		behaviour.controller = node;
		return behaviour;
	}

	/// <summary>
	/// Links the nodes left to right, wakes them, then the map, with the first node as default.
	/// </summary>
	public static LeagueMapController Map(GameObject go, params NodeBehaviour[] nodes)
	{
		for (int i = 1; i < nodes.Length; i++)
		{
			NodeController a = nodes[i - 1].GetComponent<NodeController>(), b = nodes[i].GetComponent<NodeController>();
			var connector = Child<StraightNodeConnector>(go, "Connector" + i);
			a.nodeRight = b;
			a.connectorRight = connector;
			b.nodeLeft = a;
			b.connectorLeft = connector;
			connector.Place(a, NodeController.NodeDirection.Right, b);
		}
		foreach (NodeBehaviour node in nodes)
			node.gameObject.SetActive(true);
		LeagueMapController map = go.AddComponent<LeagueMapController>();
		map.league = PlayState.current.activeLeague;
		map.focusTarget = Child<FocusTargetController>(go, "Focus");
		nodes[0].GetComponent<NodeController>().isDefaultNode = true;
		Reselect(map);
		return map;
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
	/// A direction press reaches the league map screen; the move then runs to its end.
	/// </summary>
	public static void Press(string message)
	{
		TitleUI.Instance.leagueMapMenu.gameObject.SendMessage(message);
	}

	public static void Move(LeagueMapController map, string message)
	{
		Press(message);
		Host.Run(0.6f);
	}
}
