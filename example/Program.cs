using System;
using UnityEngine;

/// <summary>
/// Launches the game as the host would: the settings, services and global menus, then the title
/// scene on a fresh profile. For each event of the league it presses what a player presses (the
/// map's node for the event, then plane select's race button), steps frames until the race ends
/// with the player's plane on autopilot (AI controls drive it), and presses event over's Continue,
/// which brings the title back on the league's map. Laps, positions, the result, stars and coins
/// are printed after each race, the screen and the map's selected event after each Continue, and
/// the count of what scripts threw last.
/// </summary>
public static class Program
{
	static int powerups;

	public static void Main()
	{
		Host.LogToConsole = false;
		GameSettings settings = SceneBuilder.Launch();
		Console.WriteLine("League " + settings.leagues[0].id + ": " + settings.leagues[0].events.Count + " events, " + settings.vehicleClasses[0].vehicles.Length + " planes, " + settings.coinPacks.Count + " coin pack");
		Application.LoadLevel(TitleUI.SceneName);
		Host.Step(1f / 60f);
		Console.WriteLine("Title: " + Screen());

		// The player's plane is driven by AI controls as soon as it is spawned.
		RaceController.OnPlayerSpawned += racer => racer.gameObject.AddComponent<AIControls>();
		Racer.OnCollect += (racer, pickup) => powerups += racer.isPlayer && pickup is PowerupPad && !racer.config.HasPowerup ? 1 : 0;
		// The league list confirms the league on its second press and opens its map.
		LeagueButton league = TitleUI.Instance.leagueSelectMenu.GetComponent<LeagueSelectUIController>().list.selected;
		league.gameObject.SendMessage("OnClick");
		Host.Run(0.5f);
		for (int i = 0; i < settings.leagues[0].events.Count; i++)
		{
			// The map's node for the event: a move right from the last one, then its press.
			LeagueUIController map = TitleUI.Instance.leagueMapMenu.GetComponent<LeagueUIController>();
			if (i > 0)
			{
				map.gameObject.SendMessage("OnPressRight");
				Host.Run(0.6f);
			}
			map.OnClick_Activate();
			Host.Run(0.5f);
			TitleUI.Instance.planeSelectMenu.GetComponent<PlaneSelectController>().rootPanel.GetComponent<PlanePanelRoot>().OnClick_Race();
			Host.Run(0.5f);
			RaceController rc = RaceController.Instance;
			while (rc.state != RaceControllerState.Finished && Time.time < 600f)
			{
				Host.Step(1f / 60f);
			}
			Print(rc);
			UIMenuRoot.Global.GetComponentInChildren<EventOverUIController>().OnClick_Continue();
			Host.Step(1f / 60f);
			Console.WriteLine("  continue: " + Screen() + ", selected " + PlayState.current.activeEvent.id);
		}
		Console.WriteLine("Stars: " + ProfileManager.GetStarTotal() + " of " + ProfileManager.GetStarMax() + ", coins: " + ProfileManager.GetSoftCurrency());
		foreach (Exception ex in Host.Exceptions)
		{
			Console.WriteLine(ex);
		}
		Console.WriteLine("Exceptions: " + Host.Exceptions.Count);
	}

	// The title screen shown.
	static string Screen()
	{
		TitleUI title = TitleUI.Instance;
		UIMenuController[] screens = { title.leagueSelectMenu, title.leagueMapMenu, title.planeSelectMenu };
		return Array.Find(screens, s => s.gameObject.activeSelf).name;
	}

	static void Print(RaceController rc)
	{
		AbstractEvent e = rc.currentEvent;
		Console.WriteLine();
		Console.WriteLine(e.EventType + " on " + e.track.name + ":");
		foreach (Racer racer in rc.racers)
		{
			Console.WriteLine("  " + (racer.isPlayer ? "player" : racer.name) + ": lap " + racer.CurrentLap + (racer.PositionInRace > 0 ? ", position " + racer.PositionInRace : "") + (racer.FinishedRace ? ", finished after " + racer.FinishDistance.ToString("0") + " m" : ""));
		}
		if (e.EventType == RaceEventType.TimeTrial)
		{
			Console.WriteLine("  best lap " + AbstractEvent.FormatTime(rc.raceState.bestLapTime));
		}
		if (e.EventType == RaceEventType.TimeExtension)
		{
			Console.WriteLine("  gates hit " + rc.raceState.timeGatesHit);
		}
		EventResult result = rc.currentResult;
		Console.WriteLine("  result " + result.resultString + ", stars " + (int)Math.Round(result.normal * 3) + ", stored " + ProfileManager.GetEventResult(result.league, e) + ", played " + ProfileManager.isEventPlayed(result.league, e) + ", coins " + ProfileManager.GetSoftCurrency() + ", power-ups " + powerups);
	}
}
