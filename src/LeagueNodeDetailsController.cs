using System;
using UnityEngine;

/// <summary>
/// The details panel of the league map. A node's behaviour fills it through SetDetails. Keys are
/// localised here; SetTranslatedDescription takes text that is already localised.
/// </summary>
public class LeagueNodeDetailsController : MonoBehaviour {
	public void SetTitle(string titleKey) {
		throw new NotImplementedException();
	}

	public void SetTitle(string titleKey, string subtitleKey) {
		throw new NotImplementedException();
	}

	public void SetIcon(string sprite, int width, int height) {
		throw new NotImplementedException();
	}

	public void SetActionText(string key, bool enabled = true) {
		throw new NotImplementedException();
	}

	public void SetTranslatedDescription(string text) {
		throw new NotImplementedException();
	}

	public void SetStarCost(int cost) {
		throw new NotImplementedException();
	}

	public void SetStarPaid() {
		throw new NotImplementedException();
	}

	public void SetStarResult(EventResultType? result) {
		throw new NotImplementedException();
	}

	public void SetEventSummary(League league, AbstractEvent leagueEvent) {
		throw new NotImplementedException();
	}

	public void SetOnlineLeaderboard(League league, AbstractEvent leagueEvent) {
		throw new NotImplementedException();
	}

	/// <summary>
	/// The local best as text, or null when there is none.
	/// </summary>
	public void SetLocalLeaderboard(string highscore) {
		throw new NotImplementedException();
	}
}
