using System;
using UnityEngine;

/// <summary>
/// Holds the AI path of the track: waypoints in order of distance along it.
/// </summary>
public class WaypointController : MonoBehaviour
{
	public static WaypointController Instance { get; private set; }

	public Waypoint[] waypoints;

	void Awake()
	{
		if (Instance != null) return;

		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// The waypoints before and after distance along the track. distance is taken round the lap, so
	/// past the last waypoint (or before the first) prev is the last and next the first.
	/// </summary>
	public void GetPrevNext(float distance, out Waypoint prev, out Waypoint next)
	{
		float trackLength = Track.Instance.trackLength;
		distance = MathUtility.FractPart(distance / trackLength) * trackLength;

		int i = waypoints.Length - 1;
		while (i >= 0 && waypoints[i].point.distance > distance)
		{
			i--;
		}
		if (i < 0)
		{
			i = waypoints.Length - 1;
		}
		prev = waypoints[i];
		next = waypoints[(i + 1) % waypoints.Length];
	}
}
