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

	public System.Random random = new System.Random();

	public void SetActiveEvent(AbstractEvent e)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// The plane becomes active and is saved for the league right away.
	/// </summary>
	public void SetActiveVehicle(Vehicle v)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Stores the result of the event just played, before the EventOver menu opens.
	/// </summary>
	public void SetEventResult(EventResult r)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// A random value between min and max, drawn from the shared random.
	/// </summary>
	public float RandomRange(float min, float max)
	{
		throw new NotImplementedException();
	}
}
