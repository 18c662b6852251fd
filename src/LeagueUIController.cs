using System;
using UnityEngine;

/// <summary>
/// The league map menu. A LeagueMapLoader hands it the map to drive.
/// </summary>
public class LeagueUIController : MonoBehaviour {
	public void SetActiveMap(LeagueMapController map) {
		throw new NotImplementedException();
	}
}
