using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The title screen UI: league map, plane select and the way into a race.
/// </summary>
public class TitleUI : MonoBehaviour
{
	public static TitleUI Instance { get; private set; }

	/// <summary>
	/// The title screens: the league list, the league map (with its LeagueUIController) and plane
	/// select. The league list opens first.
	/// </summary>
	public UIMenuController leagueSelectMenu;
	public UIMenuController leagueMapMenu;
	public UIMenuController planeSelectMenu;

	/// <summary>
	/// The name the title scene is loaded by.
	/// </summary>
	public const string SceneName = "Title";

	/// <summary>
	/// Screens opened, the shown one last; Back returns to the one before.
	/// </summary>
	private List<UIMenuController> screens = new List<UIMenuController>();

	/// <summary>
	/// The map of each league, as its loader handed it in.
	/// </summary>
	private Dictionary<League, LeagueMapController> maps = new Dictionary<League, LeagueMapController>();

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Back from a race, finished or quit, the title opens on the map of the league just played.
	/// </summary>
	void Start()
	{
		Show(leagueSelectMenu, true);
		if (PlayState.current.eventResult != null)
		{
			LeagueMap();
		}
	}

	private void Show(UIMenuController screen, bool immediate)
	{
		if (screens.Count > 0)
			screens[screens.Count - 1].Close(immediate);

		screens.Add(screen);
		screen.Open();
	}

	/// <summary>
	/// Keeps the map for its league.
	/// </summary>
	public static void AssignLeagueMap(LeagueMapController map)
	{
		Instance.maps[map.league] = map;
	}

	/// <summary>
	/// Shows the active league's map alone, hands it to the league map screen and opens it.
	/// </summary>
	public static void LeagueMap()
	{
		foreach (LeagueMapController map in Instance.maps.Values)
		{
			map.gameObject.SetActive(map.league == PlayState.current.activeLeague);
		}
		Instance.leagueMapMenu.GetComponent<LeagueUIController>().SetActiveMap(Instance.maps[PlayState.current.activeLeague]);
		Instance.Show(Instance.leagueMapMenu, false);
	}

	/// <summary>
	/// Closes the shown screen and reopens the one before on the next frame; the first screen stays.
	/// </summary>
	public static void Back()
	{
		List<UIMenuController> screens = Instance.screens;
		if (screens.Count < 2) return;

		screens[screens.Count - 1].Close(false);
		screens.RemoveAt(screens.Count - 1);
		Instance.StartCoroutine(Instance.Reopen(screens[screens.Count - 1]));
	}

	/// <summary>
	/// The screen before opens on the next frame, so whatever the press that left the shown screen
	/// still does (a league node completing its neighbours) runs under the league it began in.
	/// </summary>
	private IEnumerator Reopen(UIMenuController screen)
	{
		yield return null;
		screen.Open();
	}

	/// <summary>
	/// Starts the race for the active event: the race's fuel is spent and the title screen fades
	/// out, the event's track scene loads and its RaceController runs the race, and the screen
	/// fades in. With no menus the scene loads at once.
	/// </summary>
	public static void LoadEvent()
	{
		PlayState state = PlayState.current;
		FuelManager.ConsumeFuel(state.activeVehicle);
		Debug.Log("Loading event " + state.activeEvent.id + " with " + state.activeVehicle.id);
		string scene = state.activeEvent.track.name;
		if (UIMenuRoot.Global != null)
		{
			GlobalUI.FadeOutIn(() => Application.LoadLevel(scene));
		}
		else
		{
			Application.LoadLevel(scene);
		}
	}

	/// <summary>
	/// Makes the event active and opens plane select for it.
	/// </summary>
	public static void PlaneSelect(AbstractEvent e, bool immediate)
	{
		PlayState.current.SetActiveEvent(e);
		Instance.Show(Instance.planeSelectMenu, immediate);
	}
}
