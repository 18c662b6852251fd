/// <summary>
/// Which end of a leaderboard is best.
/// </summary>
public enum LeaderboardOrder {
	Highest,
	Lowest,
}
