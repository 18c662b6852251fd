using System;
using UnityEngine;

/// <summary>
/// Race against AI over a number of laps, ranked by finishing position.
/// </summary>
public class ClassicRaceEvent : AbstractEvent {
	public override RaceEventType eventType {
		get { return RaceEventType.ClassicRace; }
	}

	public override RaceEventType EventType {
		get { return RaceEventType.ClassicRace; }
	}

	public override LeaderboardType leaderboardType {
		get { throw new NotImplementedException(); }
	}

	public override LeaderboardOrder leaderboardOrder {
		get { throw new NotImplementedException(); }
	}

	public override string iconSprite {
		get { throw new NotImplementedException(); }
	}

	public override int iconSpriteWidth {
		get { throw new NotImplementedException(); }
	}

	public override int iconSpriteHeight {
		get { throw new NotImplementedException(); }
	}

	public override void StartEvent() {
		throw new NotImplementedException();
	}

	public override void UpdateEvent() {
		throw new NotImplementedException();
	}

	public override void NotifyFinishedEvent() {
		throw new NotImplementedException();
	}

	public override void ExitEvent() {
		throw new NotImplementedException();
	}

	public override float GetLeaderboardValue() {
		throw new NotImplementedException();
	}

	public override float GetResultNormal() {
		throw new NotImplementedException();
	}

	public override float GetRaceProgress(Racer racer) {
		throw new NotImplementedException();
	}

	public override string FormatScore(float value) {
		throw new NotImplementedException();
	}

	public override int GetCurrentScore() {
		throw new NotImplementedException();
	}

	public override void SetCurrentScore(int score) {
		throw new NotImplementedException();
	}

	public override void IncrementCurrentScore(int scoreIncrease, string description) {
		throw new NotImplementedException();
	}

	protected override void SubscribeEvents() {
		throw new NotImplementedException();
	}

	protected override void UnsubscribeEvents() {
		throw new NotImplementedException();
	}
}
