using System;
using UnityEngine;

/// <summary>
/// A button of the league list, bound to one league.
/// </summary>
public class LeagueButton : MonoBehaviour {
	public League league;

	/// <summary>
	/// Focuses this button in its LeagueList.
	/// </summary>
	public void Focus() {
		throw new NotImplementedException();
	}

	public void Refresh() {
		throw new NotImplementedException();
	}
}
