/// <summary>
/// What a leaderboard value measures.
/// </summary>
public enum LeaderboardType {
	Distance,
	Time,
}
