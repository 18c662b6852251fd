using System;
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
	/// Screens opened, the shown one last; Back returns to the one before.
	/// </summary>
	private List<UIMenuController> screens = new List<UIMenuController>();

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		Show(leagueSelectMenu, true);
	}

	private void Show(UIMenuController screen, bool immediate)
	{
		if (screens.Count > 0)
			screens[screens.Count - 1].Close(immediate);

		screens.Add(screen);
		screen.Open();
	}

	/// <summary>
	/// Hands the map to the league map screen.
	/// </summary>
	public static void AssignLeagueMap(LeagueMapController map)
	{
		Instance.leagueMapMenu.GetComponent<LeagueUIController>().SetActiveMap(map);
	}

	/// <summary>
	/// Opens the league map of the active league.
	/// </summary>
	public static void LeagueMap()
	{
		Instance.Show(Instance.leagueMapMenu, false);
	}

	/// <summary>
	/// Closes the shown screen and reopens the one before; the first screen stays.
	/// </summary>
	public static void Back()
	{
		List<UIMenuController> screens = Instance.screens;
		if (screens.Count < 2) return;

		screens[screens.Count - 1].Close(false);
		screens.RemoveAt(screens.Count - 1);
		screens[screens.Count - 1].Open();
	}

	/// <summary>
	/// Starts the race for the active event: the race's fuel is spent and the title screen fades
	/// out, after which the event's track scene loads and its RaceController runs the race.
	/// </summary>
	public static void LoadEvent()
	{
		PlayState state = PlayState.current;
		FuelManager.ConsumeFuel(state.activeVehicle);
		Debug.Log("Loading event " + state.activeEvent.id + " with " + state.activeVehicle.id);
		if (UIMenuRoot.Global != null)
		{
			GlobalUI.FadeOut(null);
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
