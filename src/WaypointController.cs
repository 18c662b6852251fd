using System;
using UnityEngine;

/// <summary>
/// Holds the AI path of the track.
/// </summary>
public class WaypointController : MonoBehaviour
{
	public static WaypointController Instance { get; private set; }

	void Awake()
	{
		if (Instance != null) return;

		Instance = this;
	}

	/// <summary>
	/// The waypoints before and after distance along the track.
	/// </summary>
	public void GetPrevNext(float distance, out Waypoint prev, out Waypoint next)
	{
		throw new NotImplementedException();
	}
}
