using System;
using UnityEngine;

/// <summary>
/// The league selection menu. Its LeagueList reports each change of league and the confirming
/// press.
/// </summary>
public class LeagueSelectUIController : MonoBehaviour {
	public void OnChange(League league) {
		throw new NotImplementedException();
	}

	public void Select() {
		throw new NotImplementedException();
	}
}
