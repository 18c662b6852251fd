/// <summary>
/// Scores and timers of the race under way: time left, gates hit, score and lap times.
/// </summary>
public class RaceState
{
	public static RaceState current;

	public float timeLeft;
	public int timeGatesHit;
	public int score;

	public float lapStartTime;
	public float currentLapTime;

	/// <summary>
	/// -1 means no lap has been timed yet.
	/// </summary>
	public float bestLapTime = -1f;
}
