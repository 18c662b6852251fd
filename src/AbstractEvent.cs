using System;
using UnityEngine;

/// <summary>
/// One event of a league, run on a track by RaceController. Subclasses set the event type,
/// scoring, result and leaderboard ranking.
/// </summary>
public abstract class AbstractEvent : ScriptableObject {
	public string id;
	public Track track;
	public string leaderboardId;
	/// <summary>
	/// Multiplies the AI racers' speed.
	/// </summary>
	public float aiDifficulty = 1f;

	/// <summary>
	/// Raised with the new score and a description, which may be null.
	/// </summary>
	public event Action<int, string> OnScoreChanged;

	public abstract RaceEventType eventType { get; }
	public abstract RaceEventType EventType { get; }
	public abstract LeaderboardType leaderboardType { get; }
	public abstract LeaderboardOrder leaderboardOrder { get; }

	public abstract string iconSprite { get; }
	public abstract int iconSpriteWidth { get; }
	public abstract int iconSpriteHeight { get; }

	/// <summary>
	/// Laps to fly; 0 for an event not run over laps (a time extension run is endless), so no
	/// lap is ever the final one.
	/// </summary>
	public virtual int LapCount {
		get { return 0; }
	}

	public abstract void StartEvent();
	public abstract void UpdateEvent();
	public abstract void NotifyFinishedEvent();
	public abstract void ExitEvent();

	public abstract float GetLeaderboardValue();
	public abstract float GetResultNormal();
	public abstract float GetRaceProgress(Racer racer);
	public abstract string FormatScore(float value);

	public abstract int GetCurrentScore();
	public abstract void SetCurrentScore(int score);
	public abstract void IncrementCurrentScore(int scoreIncrease, string description);

	protected abstract void SubscribeEvents();
	protected abstract void UnsubscribeEvents();

	protected void RaiseOnScoreChanged(int score, string description) {
		if (OnScoreChanged != null)
			OnScoreChanged(score, description);
	}

	public T GetAsType<T>() where T : AbstractEvent {
		return this as T;
	}

	public static string FormatTime(float value) {
		return Utility.FormatTimeString(value, "{0}:{1:00}.{2:00}s");
	}

	public static string FormatDistance(float value) {
		return Utility.FormatDistanceString(value);
	}
}
