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
	/// A waypoint the fraction t of the way from a to b (t held to 0..1), across the lap seam when b
	/// lies before a, and the shorter way round the track.
	/// </summary>
	public static Waypoint Lerp(Track track, Waypoint a, Waypoint b, float t)
	{
		float endDistance = b.point.distance < a.point.distance ? b.point.distance + track.trackLength : b.point.distance;
		float turn = b.rotation - a.rotation;
		turn = turn > 0.5f ? turn - 1 : turn < -0.5f ? turn + 1 : turn;

		Waypoint result = new Waypoint();
		result.point = track.GetTrackPointAtDistance(Mathf.Lerp(a.point.distance, endDistance, t));
		result.rotation = MathUtility.FractPart(a.rotation + turn * Mathf.Clamp01(t));
		result.rotationError = Mathf.Lerp(a.rotationError, b.rotationError, t);
		return result;
	}

	/// <summary>
	/// The rotation the racer steers for at this waypoint.
	/// </summary>
	public float GetRotation(Racer racer)
	{
		return rotation;
	}
}
