/*
 * Holds one league event's leaderboard: entries keyed by string, the league, the event and an
 * optional sync time. The copy constructor gives the copy its own entry objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class Leaderboard {

	public Dictionary<string, LeaderboardEntry> entries;
	public League league;
	public AbstractEvent leagueEvent;
	public float? lastSync;

	public Leaderboard() {
	}

	public Leaderboard(Leaderboard other) {
		league = other.league;
		leagueEvent = other.leagueEvent;
		entries = new Dictionary<string, LeaderboardEntry>();
		foreach (KeyValuePair<string, LeaderboardEntry> pair in other.entries) {
			entries.Add(pair.Key, new LeaderboardEntry(pair.Value));
		}
	}
}
