/// <summary>
/// Outcome of one run of a league event, built by the event when the player finishes.
/// </summary>
public class EventResult {
	public League league;
	public AbstractEvent leagueEvent;
	public int score;
	public string resultString;
	/// <summary>
	/// Star fraction: 1, 0.66, 0.33 or 0.
	/// </summary>
	public float normal;
	public float leaderboardValue;
	public bool wasQuit;
}
