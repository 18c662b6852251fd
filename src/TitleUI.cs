using System;
using UnityEngine;

/// <summary>
/// The title screen UI: league map, plane select and the way into a race.
/// </summary>
public class TitleUI : MonoBehaviour
{
	public static void AssignLeagueMap(LeagueMapController map)
	{
		throw new NotImplementedException();
	}

	public static void Back()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Starts the race for the active event.
	/// </summary>
	public static void LoadEvent()
	{
		throw new NotImplementedException();
	}

	public static void PlaneSelect(AbstractEvent e, bool immediate)
	{
		throw new NotImplementedException();
	}
}
