using System;
using UnityEngine;

/// <summary>
/// A node of the AI path: a track point and a rotation round the track, as a fraction of a turn.
/// </summary>
[Serializable]
public class Waypoint
{
	public TrackPointInfo point;
	public float rotation;
	public float rotationError;

	/// <summary>
	/// A waypoint the fraction t of the way from a to b.
	/// </summary>
	public static Waypoint Lerp(Track track, Waypoint a, Waypoint b, float t)
	{
		throw new NotImplementedException();
	}

	public float GetRotation(Racer racer)
	{
		throw new NotImplementedException();
	}
}
