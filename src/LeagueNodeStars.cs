using System;
using UnityEngine;

/// <summary>
/// The stars shown under a league map node for the event's stored result.
/// </summary>
public class LeagueNodeStars : MonoBehaviour {
	public void SetStarValue(EventResultType? result) {
		throw new NotImplementedException();
	}

	public void Show(bool show, bool immediate) {
		throw new NotImplementedException();
	}
}
