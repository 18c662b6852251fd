using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Race against AI over a number of laps, ranked by finishing position. Stars go by position:
/// first three, second two, third one. The leaderboard keeps the race time, lowest first.
/// </summary>
public class ClassicRaceEvent : AbstractEvent {
	public int laps = 3;

	// Racers in the order they finished, when the race started and the player's race time.
	private List<Racer> finishOrder = new List<Racer>();
	private float startTime;
	private float raceTime;

	public override RaceEventType eventType {
		get { return RaceEventType.ClassicRace; }
	}

	public override RaceEventType EventType {
		get { return RaceEventType.ClassicRace; }
	}

	public override LeaderboardType leaderboardType {
		get { return LeaderboardType.Time; }
	}

	public override LeaderboardOrder leaderboardOrder {
		get { return LeaderboardOrder.Lowest; }
	}

	public override string iconSprite {
		get { return "IconClassicRace"; }
	}

	public override int iconSpriteWidth {
		get { return 100; }
	}

	public override int iconSpriteHeight {
		get { return 100; }
	}

	public override int LapCount {
		get { return laps; }
	}

	public override void StartEvent() {
		SubscribeEvents();
		finishOrder.Clear();
		UpdatePositions();
	}

	public override void UpdateEvent() {
		UpdatePositions();
	}

	public override void NotifyFinishedEvent() {
	}

	public override void ExitEvent() {
		UnsubscribeEvents();
	}

	/// <summary>
	/// The player's race time.
	/// </summary>
	public override float GetLeaderboardValue() {
		return raceTime;
	}

	/// <summary>
	/// The star fraction by the player's position: 1st 1, 2nd 0.66, 3rd 0.33, else 0.
	/// </summary>
	public override float GetResultNormal() {
		switch (RaceController.Instance.Player.PositionInRace) {
		case 1:
			return 1f;
		case 2:
			return 0.66f;
		case 3:
			return 0.33f;
		}
		return 0f;
	}

	/// <summary>
	/// The share of the race flown, 0 on the grid to 1 at the finish. Lap 0 is the run-up to the
	/// line, so a racer on lap 1 at half the track of 3 laps has 0.5 / 3.
	/// </summary>
	public override float GetRaceProgress(Racer racer) {
		return Mathf.Clamp01((racer.CurrentLap - 1 + racer.trackPointInfo.distance / Track.Instance.trackLength) / laps);
	}

	public override string FormatScore(float value) {
		return FormatTime(value);
	}

	public override int GetCurrentScore() {
		return RaceState.current.score;
	}

	public override void SetCurrentScore(int score) {
		RaceState.current.score = score;
		RaiseOnScoreChanged(RaceState.current.score, null);
	}

	public override void IncrementCurrentScore(int scoreIncrease, string description) {
		RaceState.current.score += scoreIncrease;
		RaiseOnScoreChanged(RaceState.current.score, null);
	}

	protected override void SubscribeEvents() {
		RaceController.OnRaceStart += OnRaceStart;
		Racer.OnCheckPoint += OnRacerCheckPoint;
		Racer.OnLapComplete += OnRacerLapComplete;
		Racer.OnFinishedRace += OnRacerFinished;
	}

	protected override void UnsubscribeEvents() {
		RaceController.OnRaceStart -= OnRaceStart;
		Racer.OnCheckPoint -= OnRacerCheckPoint;
		Racer.OnLapComplete -= OnRacerLapComplete;
		Racer.OnFinishedRace -= OnRacerFinished;
	}

	/// <summary>
	/// Finished racers keep their finishing order; the others follow by laps and distance. A
	/// racer on lap 0 sits just behind the line, near the end of the track.
	/// </summary>
	private void UpdatePositions() {
		RaceController rc = RaceController.Instance;
		float trackLength = Track.Instance.trackLength;
		List<Racer> order = new List<Racer>(rc.racers);
		order.Sort(delegate(Racer a, Racer b) {
			int finishA = finishOrder.IndexOf(a);
			int finishB = finishOrder.IndexOf(b);
			if (finishA >= 0 || finishB >= 0) {
				if (finishA < 0) return 1;
				if (finishB < 0) return -1;
				return finishA.CompareTo(finishB);
			}
			float progressA = a.CurrentLap * trackLength + a.trackPointInfo.distance;
			float progressB = b.CurrentLap * trackLength + b.trackPointInfo.distance;
			return progressB.CompareTo(progressA);
		});

		for (int i = 0; i < order.Count; i++) {
			order[i].PositionInRace = i + 1;
		}
	}

	#region Callbacks

	private void OnRaceStart(RaceController rc) {
		startTime = Time.time;
	}

	private void OnRacerCheckPoint(Racer racer, CheckPoint checkPoint) {
		// Checkpoint 0 is the lap line.
		if (checkPoint.id == 0) {
			racer.CurrentLap++;
		}
	}

	/// <summary>
	/// The race ends on the crossing that would start lap laps + 1.
	/// </summary>
	private void OnRacerLapComplete(Racer racer, int nextLap) {
		if (nextLap > laps) {
			racer.FinishedRace = true;
		}
	}

	/// <summary>
	/// Only the player's finish builds the result, with positions as they stand then.
	/// </summary>
	private void OnRacerFinished(Racer racer) {
		finishOrder.Add(racer);
		UpdatePositions();

		if (racer.isPlayer) {
			raceTime = Time.time - startTime;
			RaceController rc = RaceController.Instance;
			rc.currentResult = new EventResult();
			rc.currentResult.leagueEvent = PlayState.current.activeEvent;
			rc.currentResult.league = PlayState.current.activeLeague;
			rc.currentResult.score = GetCurrentScore();
			rc.currentResult.normal = GetResultNormal();
			rc.currentResult.leaderboardValue = GetLeaderboardValue();
			rc.currentResult.resultString = FormatTime(GetLeaderboardValue());
			rc.currentResult.wasQuit = false;
		}
	}

	#endregion
}
