using System;
using UnityEngine;

/// <summary>
/// Does the host's part: builds the settings asset and registers the race scene, then for each
/// event of the league picks it as the game does and loads its race scene through the game's own
/// TitleUI.LoadEvent, with the player's plane on autopilot (AI controls drive it), and steps frames
/// until the race ends. Laps, positions, the result, stars and coins are
/// printed after each.
/// </summary>
public static class Program
{
	static int powerups;

	public static void Main()
	{
		Host.LogToConsole = false;
		GameSettings settings = SceneBuilder.BuildSettings();
		Console.WriteLine("League " + settings.leagues[0].id + ": " + settings.leagues[0].events.Count + " events, " + settings.vehicleClasses[0].vehicles.Length + " planes, " + settings.coinPacks.Count + " coin pack");

		// The player's plane is driven by AI controls as soon as it is spawned.
		RaceController.OnPlayerSpawned += racer => racer.gameObject.AddComponent<AIControls>();
		Racer.OnCollect += (racer, pickup) => powerups += racer.isPlayer && pickup is PowerupPad && !racer.config.HasPowerup ? 1 : 0;
		foreach (AbstractEvent e in settings.leagues[0].events)
		{
			PlayState.current.SetActiveEvent(e);
			TitleUI.LoadEvent();
			RaceController rc = RaceController.Instance;
			while (rc.state != RaceControllerState.Finished && Time.time < 600f)
			{
				Host.Step(1f / 60f);
			}
			Print(rc);
		}
		Console.WriteLine("Stars: " + ProfileManager.GetStarTotal() + " of " + ProfileManager.GetStarMax() + ", coins: " + ProfileManager.GetSoftCurrency());
		foreach (Exception ex in Host.Exceptions)
		{
			Console.WriteLine(ex);
		}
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
