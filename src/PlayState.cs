using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the player is playing now: the league, event, plane and plane classes in use, and the
/// random generator shared by the race.
/// </summary>
public class PlayState
{
	public static PlayState current = new PlayState();

	public League activeLeague;
	public AbstractEvent activeEvent;
	public Vehicle activeVehicle;
	public VehicleClass activeVehicleClass;
	public VehicleClass lockedVehicleClass;
	public VehicleClass oldVehicleClass;

	public EventResult eventResult;

	public System.Random random = new System.Random();

	/// <summary>
	/// The league becomes active with the plane classes at its place i in the settings: class i is
	/// active, i+1 locked and i-1 old (null where there is none). An event of another league gives
	/// way to the league's first.
	/// </summary>
	public void SetActiveLeague(League league)
	{
		activeLeague = league;
		int i = ServiceManager.Settings.leagues.IndexOf(league);
		activeVehicleClass = VehicleClassAt(i);
		lockedVehicleClass = VehicleClassAt(i + 1);
		oldVehicleClass = VehicleClassAt(i - 1);
		if (!league.events.Contains(activeEvent) && league.events.Count > 0)
		{
			SetActiveEvent(league.events[0]);
		}
	}

	private static VehicleClass VehicleClassAt(int i)
	{
		List<VehicleClass> classes = ServiceManager.Settings.vehicleClasses;
		return i >= 0 && i < classes.Count ? classes[i] : null;
	}

	public void SetActiveEvent(AbstractEvent e)
	{
		activeEvent = e;
	}

	/// <summary>
	/// The plane becomes active and is saved for the league right away, when a league is active.
	/// </summary>
	public void SetActiveVehicle(Vehicle v)
	{
		activeVehicle = v;
		if (activeLeague != null)
		{
			ProfileManager.SetCurrentVehicle(activeLeague, v);
		}
	}

	/// <summary>
	/// Stores the result of the event just played, before the EventOver menu opens. A finished run
	/// is also recorded in the profile with its stars (normal 1, 0.66, 0.33, 0 gives 3, 2, 1, 0);
	/// a quit run is not.
	/// </summary>
	public void SetEventResult(EventResult r)
	{
		eventResult = r;
		if (!r.wasQuit)
		{
			ProfileManager.SetEventResult(r.league, r.leagueEvent, (int)Math.Round(r.normal * 3));
		}
	}

	/// <summary>
	/// A random value between min and max, drawn from the shared random.
	/// </summary>
	public float RandomRange(float min, float max)
	{
		return min + (float)random.NextDouble() * (max - min);
	}
}
