using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The title scene (its screens, a map per league and plane select) and the global UI root with the
/// menus that outlive scene loads: fader, options, language, credits, pause and event over.
/// </summary>
public static partial class SceneBuilder
{
	/// <summary>
	/// What a launch does before the title: the settings and services, the global menus, and the
	/// first frame, in which the services start.
	/// </summary>
	public static GameSettings Launch()
	{
		GameSettings settings = BuildSettings();
		BuildGlobalUI();
		Host.Step(0.02f);
		return settings;
	}

	/// <summary>
	/// The global UI root, kept across loads, with the input trap last. The event-over menu holds the
	/// event's leaderboard list.
	/// </summary>
	public static UIMenuRoot BuildGlobalUI()
	{
		UIMenuRoot root = MenuRoot(MenuType.Options, MenuType.LanguageSelect, MenuType.Credits, MenuType.Pause, MenuType.EventOver, MenuType.InputTrap);
		GameObject language = root.menus[1].gameObject;
		foreach (string id in new[] { LanguageId.English, "French" })
		{
			UIToggle toggle = Child<UIToggle>(language, id);
			toggle.gameObject.AddComponent<ControlElement>();
			toggle.gameObject.AddComponent<LanguageButton>().languageId = id;
		}
		language.AddComponent<LanguageUIController>();
		root.menus[3].gameObject.AddComponent<PauseUIController>();
		EventOverUIController eventOver = root.menus[4].gameObject.AddComponent<EventOverUIController>();
		eventOver.leaderboard = BuildLeaderboardList();
		eventOver.leaderboard.transform.parent = eventOver.transform;
		UnityEngine.Object.DontDestroyOnLoad(root.gameObject);
		return root;
	}

	/// <summary>
	/// A UI root with its fader and a hidden menu of each type.
	/// </summary>
	public static UIMenuRoot MenuRoot(params MenuType[] menus)
	{
		GameObject go = new GameObject("UI Root");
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
	/// The leaderboard panel, with a row prefab of avatar, rank, name and value.
	/// </summary>
	public static UILeaderboardController BuildLeaderboardList()
	{
		GameObject avatar = new GameObject("Avatar");
		avatar.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(avatar);
		GameObject row = new GameObject("Row");
		row.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(row);
		UILeaderboardEntry entry = row.AddComponent<UILeaderboardEntry>();
		avatar.AddComponent<UITexture>();
		Serialize(entry, "socialAvatarPrefab", avatar.AddComponent<SocialAvatar>());
		Serialize(entry, "socialAvatarContainer", Child<Transform>(row, "Avatar"));
		Serialize(entry, "rankLabel", Child<ControlNumberLabel>(row, "Rank"));
		Serialize(entry, "nameLabel", Child<ControlLabel>(row, "Name"));
		Serialize(entry, "valueLabel", Child<ControlNumberLabel>(row, "Value"));
		Serialize(entry, "background", row.AddComponent<UISprite>());
		row.SetActive(true);

		GameObject panel = new GameObject("Leaderboard");
		panel.AddComponent<UIScrollView>();
		UILeaderboardController list = panel.AddComponent<UILeaderboardController>();
		list.leaderboardEntryPrefab = entry;
		return list;
	}

	// What the inspector sets on a private serialised field.
	static void Serialize(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>
	/// The title scene: the title screens under a UI root of their own, and for each league of the
	/// settings its map, handed in by a loader.
	/// </summary>
	public static TitleUI BuildTitleScene()
	{
		List<League> leagues = ServiceManager.Settings.leagues;
		for (int i = 0; i < leagues.Count; i++)
		{
			LeagueMapController map = BuildLeagueMap(leagues[i], i + 1 < leagues.Count ? leagues[i + 1] : null);
			new GameObject("Loader " + leagues[i].id).AddComponent<LeagueMapLoader>().source = map;
		}
		TitleUI title = BuildTitleScreens();
		BuildLeagueSelect(title, leagues);
		PlaneSelectController controller = BuildPlaneSelect(title.planeSelectMenu.gameObject);
		controller.rootPanel.AddComponent<PlanePanelRoot>();
		PlanePanelUpgrade upgrade = controller.upgradePanel.AddComponent<PlanePanelUpgrade>();
		upgrade.statPanel = Child<PlaneStatPanel>(upgrade.gameObject, "Stats");
		Fill(upgrade.statPanel, upgrade.statPanel.gameObject);
		return title;
	}

	/// <summary>
	/// The league list, league map (with its details panel) and plane select screens under a UI
	/// root of their own. The league list opens on the first frame.
	/// </summary>
	public static TitleUI BuildTitleScreens()
	{
		GameObject go = Child<Transform>(MenuRoot().gameObject, "Title").gameObject;
		TitleUI title = go.AddComponent<TitleUI>();
		title.leagueSelectMenu = Menu(go, "League Select");
		title.leagueMapMenu = Menu(go, "League Map");
		title.planeSelectMenu = Menu(go, "Plane Select");
		LeagueUIController ui = title.leagueMapMenu.gameObject.AddComponent<LeagueUIController>();
		ui.details = Child<LeagueNodeDetailsController>(ui.gameObject, "Details");
		Fill(ui.details, ui.details.gameObject);
		return title;
	}

	/// <summary>
	/// The league list screen: a button for each league, the star count and the play button.
	/// </summary>
	public static LeagueSelectUIController BuildLeagueSelect(TitleUI title, List<League> leagues)
	{
		GameObject menu = title.leagueSelectMenu.gameObject;
		LeagueSelectUIController select = menu.AddComponent<LeagueSelectUIController>();
		select.list = Child<LeagueList>(menu, "List");
		select.list.leagueButtons = new List<LeagueButton>();
		foreach (League league in leagues)
		{
			LeagueButton button = Child<LeagueButton>(select.list.gameObject, league.id);
			button.gameObject.AddComponent<BoxCollider>();
			button.league = league;
			Fill(button, button.gameObject);
			select.list.leagueButtons.Add(button);
		}
		select.starCount = Child<StarCount>(menu, "Stars");
		select.starCount.count = select.starCount.gameObject.AddComponent<ValueTicker>();
		select.starCount.gameObject.AddComponent<ControlLabel>();
		LandingPlayButton play = Child<LandingPlayButton>(menu, "Play");
		Fill(play, play.gameObject);

		return select;
	}

	/// <summary>
	/// A league's map, asleep: a node for each of its events in a row, then the way to the next league.
	/// </summary>
	static LeagueMapController BuildLeagueMap(League league, League next)
	{
		GameObject go = new GameObject("Map " + league.id);
		List<NodeBehaviour> nodes = new List<NodeBehaviour>();
		foreach (AbstractEvent e in league.events)
		{
			EventNode node = Node<EventNode>(go, nodes.Count);
			node.leagueEvent = e;
			nodes.Add(node);
		}
		if (next != null)
		{
			LeagueNode node = Node<LeagueNode>(go, nodes.Count);
			node.league = next;
			nodes.Add(node);
		}
		LeagueMapController map = SleepingMap(go, nodes.ToArray());
		map.league = league;
		return map;
	}

	/// <summary>
	/// The plane select screen on go with its carousel; the select panel is the skins panel.
	/// </summary>
	public static PlaneSelectController BuildPlaneSelect(GameObject go)
	{
		bool active = go.activeSelf;
		go.SetActive(false);
		PlaneSelectController controller = go.AddComponent<PlaneSelectController>();
		Fill(controller, go);
		PlanePanelSelect panel = controller.skinsPanel.AddComponent<PlanePanelSelect>();
		Fill(panel, panel.gameObject);
		PlaneCarrossel carrossel = panel.carrossel = Child<PlaneCarrossel>(go, "Carrossel");
		carrossel.slotPrefab = Child<PlaneCarrosselSlot>(go, "Slot");
		Fill(carrossel.slotPrefab, carrossel.slotPrefab.gameObject);
		carrossel.slotPrefab.slot = carrossel.slotPrefab.transform;
		carrossel.panelSlot = Child<PlaneCarrosselSlot>(go, "Panel Slot");
		carrossel.carrosselPivot = Child<Transform>(go, "Pivot");
		carrossel.transitionCurve = AnimationCurve.Linear(0, 0, 1, 1);
		go.SetActive(active);
		return controller;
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
	/// Links the nodes left to right, wakes them, then the map (its fields set before it wakes), with
	/// the first node as default.
	/// </summary>
	public static LeagueMapController Map(GameObject go, params NodeBehaviour[] nodes)
	{
		LeagueMapController map = SleepingMap(go, nodes);
		go.SetActive(true);
		return map;
	}

	/// <summary>
	/// The map as Map builds it, left asleep: it wakes, and picks its node, when it is shown.
	/// </summary>
	static LeagueMapController SleepingMap(GameObject go, NodeBehaviour[] nodes)
	{
		for (int i = 1; i < nodes.Length; i++)
		{
			NodeController a = nodes[i - 1].GetComponent<NodeController>(), b = nodes[i].GetComponent<NodeController>();
			StraightNodeConnector connector = Child<StraightNodeConnector>(go, "Connector" + i);
			a.nodeRight = b;
			a.connectorRight = connector;
			b.nodeLeft = a;
			b.connectorLeft = connector;
			connector.Place(a, NodeController.NodeDirection.Right, b);
		}
		foreach (NodeBehaviour node in nodes)
		{
			node.gameObject.SetActive(true);
		}
		go.SetActive(false);
		LeagueMapController map = go.AddComponent<LeagueMapController>();
		map.league = PlayState.current.activeLeague;
		map.focusTarget = Child<FocusTargetController>(go, "Focus");
		nodes[0].GetComponent<NodeController>().isDefaultNode = true;
		return map;
	}

	/// <summary>
	/// Gives every unset widget, label, button, tween and object field of target a child of its own.
	/// </summary>
	public static void Fill(object target, GameObject parent)
	{
		foreach (FieldInfo f in target.GetType().GetFields())
		{
			Type t = f.FieldType;
			if (f.GetValue(target) != null)
			{
				continue;
			}
			if (t == typeof(GameObject))
			{
				f.SetValue(target, Child<Transform>(parent, f.Name).gameObject);
			}
			else if (t == typeof(GameObject[]))
			{
				f.SetValue(target, new[] { Child<Transform>(parent, f.Name).gameObject, Child<Transform>(parent, f.Name).gameObject, Child<Transform>(parent, f.Name).gameObject });
			}
			else if (typeof(UIWidget).IsAssignableFrom(t) || typeof(ControlLabel).IsAssignableFrom(t) || t == typeof(ControlButton)
				|| t == typeof(TweenToggle) || t == typeof(LeagueNodeStars) || t == typeof(LeagueStarCost) || t == typeof(PlaneStatPanel))
			{
				Component c = new GameObject(f.Name).AddComponent(t);
				c.transform.parent = parent.transform;
				f.SetValue(target, c);
				if (c is LeagueNodeStars || c is LeagueStarCost)
				{
					c.gameObject.AddComponent<TweenToggle>();
				}
				Fill(c, c.gameObject);
			}
		}
	}
}
