/*
 * One player's row on a leaderboard; the copy constructor duplicates all four fields into a new
 * object.
 */
using UnityEngine;

public class LeaderboardEntry {

	public string playerId;
	public bool isFriend;
	public int rank;
	public float value;

	public LeaderboardEntry() {
	}

	public LeaderboardEntry(LeaderboardEntry other) {
		playerId = other.playerId;
		isFriend = other.isFriend;
		rank = other.rank;
		value = other.value;
	}
}
