using UnityEngine;

/// <summary>
/// A ghost racer: replays a recorded lap from the moment it is spawned, over and over, so it
/// flies beside the player's next laps. It has no collider, so it passes no checkpoint.
/// </summary>
public class RacerGhost : MonoBehaviour
{
	public RacerHistory history;

	/// <summary>
	/// The set-up of the racer that flew the lap.
	/// </summary>
	public RacerConfig config;

	private float startTime;

	void Start()
	{
		startTime = Time.time;
		Replay();
	}

	void Update()
	{
		Replay();
	}

	private void Replay()
	{
		if (history == null || history.samples.Count == 0)
		{
			return;
		}

		float duration = history.Duration;
		float elapsed = Time.time - startTime;
		Vector3 position;
		Quaternion rotation;
		history.Evaluate(duration > 0 ? elapsed % duration : 0f, out position, out rotation);
		transform.position = position;
		transform.rotation = rotation;
	}
}
