using System;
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
