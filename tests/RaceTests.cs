using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// A race from its load to its stored result, for each event type, the player on autopilot.
public class RaceTests : System.IDisposable
{
	public RaceTests() { Host.Reset(); SponsorPayPluginMonoBehaviour.PluginInstance.TestReset(); Prime31.PlayGameServices.TestReset(); PlayState.current = new PlayState(); }

	// No active event is left behind for other tests' race controllers.
	public void Dispose() { PlayState.current = new PlayState(); }

	// The example's launch and race scene for event i of the league (0 classic, 1 trial, 2
	// extension) with the first plane, as plane select leaves them.
	internal static RaceController Scene(int i, out AbstractEvent e)
	{
		GameSettings settings = SceneBuilder.Launch();
		e = settings.leagues[0].events[i];
		PlayState.current.SetActiveEvent(e);
		PlayState.current.SetActiveVehicle(settings.vehicleClasses[0].vehicles[0]);
		return SceneBuilder.BuildRaceScene();
	}

	// After the race scene's first frame the player is spawned and handed to AI controls.
	internal static RaceController Load(int i, out AbstractEvent e)
	{
		RaceController rc = Scene(i, out e);
		Host.Step(1f / 60f);
		rc.Player.gameObject.AddComponent<AIControls>();
		return rc;
	}

	// Steps until the race is over, or a minute of race time.
	static void RunToEnd(RaceController rc)
	{
		for (int i = 0; i < 60 * 60 && rc.state != RaceControllerState.Finished; i++) Host.Step(1f / 60f);
	}

	[Fact]
	public void ClassicRaceCountsDownRacesAndStoresThePlayersPlace()
	{
		AbstractEvent e;
		RaceController rc = Load(0, out e);
		((ClassicRaceEvent)e).laps = 1;
		List<RaceControllerState> states = new List<RaceControllerState> { rc.state };
		System.Action<RaceController, RaceControllerState> onState = (r, s) => states.Add(s);
		RaceController.OnRaceStateChanged += onState;
		try
		{
			Assert.Equal(6, rc.racers.Count);
			Vector3 grid = rc.Player.transform.position;
			Host.Run(2f);
			Assert.Equal(RaceControllerState.Countdown, rc.state);
			// Nobody moves before the start.
			Assert.InRange(Vector3.Distance(grid, rc.Player.transform.position), 0f, 1f);

			// Paused for 2 s, no racer moves and the race clock stands still; resumed, all fly on.
			Host.Run(3f);
			Assert.Equal(RaceControllerState.Racing, rc.state);
			rc.PauseRace();
			List<Vector3> at = rc.racers.ConvertAll(r => r.transform.position);
			float clock = Time.time;
			Host.Run(2f);
			Assert.Equal(at, rc.racers.ConvertAll(r => r.transform.position));
			Assert.Equal(clock, Time.time);
			rc.ResumeRace();
			Host.Run(0.5f);
			for (int i = 0; i < at.Count; i++) Assert.InRange(Vector3.Distance(at[i], rc.racers[i].transform.position), 1f, 40f);
			RunToEnd(rc);
		}
		finally
		{
			RaceController.OnRaceStateChanged -= onState;
		}

		Assert.Empty(Host.Exceptions);
		Assert.Equal(new[] { RaceControllerState.PreStart, RaceControllerState.Countdown, RaceControllerState.Racing, RaceControllerState.Finished }, states);
		// Lap 0 is the run-up: one lap flown means the line was crossed twice.
		Assert.Equal(2, rc.Player.CurrentLap);
		List<int> positions = rc.racers.ConvertAll(r => r.PositionInRace);
		positions.Sort();
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, positions);
		// Only racers that finished first are ahead of the player; the rest are behind on the track.
		foreach (Racer r in rc.racers)
		{
			Assert.Equal(r.PositionInRace < rc.Player.PositionInRace, r != rc.Player && r.FinishedRace);
		}

		int place = rc.Player.PositionInRace;
		float normal = place == 1 ? 1f : place == 2 ? 0.66f : place == 3 ? 0.33f : 0f;
		Assert.Equal(normal, rc.currentResult.normal);
		Assert.Equal((EventResultType)(int)System.Math.Round(normal * 3), ProfileManager.GetEventResult(PlayState.current.activeLeague, e));
		Assert.True(ProfileManager.isEventPlayed(PlayState.current.activeLeague, e));
		// The race time is the leaderboard score, kept as the best so far.
		Assert.InRange(rc.currentResult.leaderboardValue, 10f, 60f);
		Assert.Equal(rc.currentResult.leaderboardValue, ProfileManager.GetEventHighscore(PlayState.current.activeLeague, e));
	}

	[Fact]
	public void TimeTrialKeepsTheBestLapAndRacesItsGhost()
	{
		AbstractEvent e;
		RaceController rc = Load(1, out e);
		TimeTrialEvent trial = (TimeTrialEvent)e;
		trial.timeThreeStar = 1f;
		trial.timeTwoStar = 100f;
		List<float> laps = new List<float>(), crossings = new List<float>();
		System.Action<Racer, int> onLap = (r, lap) => { crossings.Add(Time.time); if (lap > 1) laps.Add(rc.raceState.currentLapTime); };
		Racer.OnLapComplete += onLap;
		try
		{
			RunToEnd(rc);
		}
		finally
		{
			Racer.OnLapComplete -= onLap;
		}

		Assert.Empty(Host.Exceptions);
		// Two laps, then the race ends on the line.
		Assert.Equal(2, laps.Count);
		Assert.Equal(3, rc.Player.CurrentLap);
		Assert.True(rc.Player.FinishedRace);
		Assert.InRange(laps[0], 15f, 40f);
		// The first lap is timed from the crossing that ends the run-up.
		Assert.InRange(laps[0], crossings[1] - crossings[0] - 0.05f, crossings[1] - crossings[0]);
		Assert.Equal(Mathf.Min(laps[0], laps[1]), rc.raceState.bestLapTime);
		Assert.Equal(rc.raceState.bestLapTime, rc.currentResult.leaderboardValue);
		// Under the two-star time but not the three-star one.
		Assert.Equal(0.66f, rc.currentResult.normal);
		Assert.Equal((EventResultType)2, ProfileManager.GetEventResult(PlayState.current.activeLeague, e));

		// The ghost flies the best lap's path, from the line on.
		RacerGhost ghost = Object.FindObjectOfType<RacerGhost>();
		Assert.Same(rc.Player.historyBest, ghost.history);
		List<RacerHistory.Sample> path = ghost.history.samples;
		Assert.InRange(path[path.Count - 1].time - path[0].time, rc.raceState.bestLapTime - 0.1f, rc.raceState.bestLapTime + 0.1f);
		Vector3 before = ghost.transform.position;
		Host.Run(1f);
		Assert.InRange(Vector3.Distance(before, ghost.transform.position), 20f, 60f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TimeExtensionGatesAddTimeUntilTheClockRunsOut()
	{
		AbstractEvent e;
		RaceController rc = Load(2, out e);
		TimeExtensionEvent extension = (TimeExtensionEvent)e;
		extension.startTime = 12f;
		extension.timePerGate = 2f;
		extension.distanceOneStar = 100f;
		extension.distanceTwoStar = 5000f;
		List<bool> passes = new List<bool>();
		TimeGate.OnGatePassedHandler onGate = passes.Add;
		TimeGate.OnGatePassed += onGate;
		try
		{
			for (int i = 0; i < 600 && rc.state != RaceControllerState.Racing; i++) Host.Step(1f / 60f);
			// The first gate stands gateSpacing along the track. It is moved just ahead of the
			// player, aside so that its barrier stands on the player's line.
			Host.Run(2f);
			TimeGate gate = Object.FindObjectOfType<TimeGate>();
			Assert.Equal(extension.gateSpacing, Track.Instance.FindNearestTrackPoint(gate.transform.position).distance, 0);
			PlaceAhead(gate, rc.Player, 12f);
			float before = 0f;
			for (int i = 0; i < 600 && passes.Count == 0; i++) { before = rc.raceState.timeLeft; Host.Step(1f / 60f); }
			Assert.Equal(new[] { false }, passes);
			Assert.Equal(before - 1f / 60f, rc.raceState.timeLeft, 4);

			// A new gate lies ahead all the same; once the old one is recycled it is the only one.
			Host.Run(1.6f);
			gate = Object.FindObjectOfType<TimeGate>();
			Assert.InRange(Track.Instance.FindNearestTrackPoint(gate.transform.position).distance - rc.Player.trackPointInfo.distance, 30f, 150f);
			PlaceAhead(gate, rc.Player, 0f);
			for (int i = 0; i < 600 && passes.Count == 1; i++) { before = rc.raceState.timeLeft; Host.Step(1f / 60f); }
			Assert.True(passes[1]);
			Assert.Equal(before - 1f / 60f + 2f, rc.raceState.timeLeft, 4);
			Assert.Equal(1, rc.raceState.timeGatesHit);

			// Paused, the clock stands still.
			rc.PauseRace();
			float left = rc.raceState.timeLeft;
			Host.Run(0.5f);
			Assert.Equal(left, rc.raceState.timeLeft);
			rc.ResumeRace();
			RunToEnd(rc);
		}
		finally
		{
			TimeGate.OnGatePassed -= onGate;
		}

		Assert.Empty(Host.Exceptions);
		Assert.Equal(0f, rc.raceState.timeLeft);
		Assert.True(rc.Player.FinishedRace);
		Assert.Equal(rc.Player.FinishDistance, rc.currentResult.leaderboardValue);
		// Past the one-star distance, short of two.
		Assert.InRange(rc.Player.FinishDistance, 300f, 2000f);
		Assert.Equal(0.33f, rc.currentResult.normal);
		Assert.Equal((EventResultType)1, ProfileManager.GetEventResult(PlayState.current.activeLeague, e));
	}

	[Fact]
	public void GateJustPastTheLapLineTakesTheTurnOfTheAiLineThere()
	{
		AbstractEvent e;
		Scene(2, out e);
		((TimeExtensionEvent)e).gateSpacing = 20f;
		// An AI line with no waypoint on the lap line: its first section spans the seam.
		WaypointController line = WaypointController.Instance;
		Waypoint before = line.waypoints[SceneBuilder.WaypointCount - 1], after = line.waypoints[1];
		line.waypoints = line.waypoints.Skip(1).ToArray();
		for (int i = 0; i < 600 && Object.FindObjectOfType<TimeGate>() == null; i++) Host.Step(1f / 60f);

		float length = Track.Instance.trackLength;
		float t = (20f + length - before.point.distance) / (after.point.distance + length - before.point.distance);
		// The last waypoint sits just under a full turn, so the shorter way counts it below 0.
		float turn = Mathf.Lerp(before.rotation - 1, after.rotation, t);
		Vector3 up = Track.Instance.GetTransformAtDistance(20f, MathUtility.FractPart(turn)).up;
		Assert.InRange(Vector3.Dot(up, Object.FindObjectOfType<TimeGate>().transform.up), 0.9998f, 1.0001f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StartPowerupIsPaidByCoinsOrByAWatchedVideo()
	{
		AbstractEvent e;
		RaceController rc = Load(0, out e);
		RacerConfig config = rc.Player.config;
		EventDetailsHUD details = Object.FindObjectOfType<EventDetailsHUD>();

		// Short of coins: nothing is bought.
		ProfileManager.AddSoftCurrency(rc.startPowerupPrice - 1);
		details.GetBoostWithCoins();
		Assert.False(config.HasPowerup);
		ProfileManager.AddSoftCurrency(rc.startPowerupPrice);
		details.GetBoostWithCoins();
		Assert.IsType<AbilityTurbo>(config.GetPowerupAbility().config);
		Assert.Equal(rc.startPowerupPrice - 1, ProfileManager.GetSoftCurrency());
		// A held power-up is not bought twice.
		details.GetBoostWithCoins();
		Assert.Equal(rc.startPowerupPrice - 1, ProfileManager.GetSoftCurrency());

		// By video: nothing without one ready; a watched one gives it free.
		config.ClearPowerupAbility();
		new GameObject("Ads").AddComponent<MyFyberManager>();
		Host.Step(1f / 60f);
		details.GetBoostWithVideo();
		Host.Run(1.1f);
		Assert.False(config.HasPowerup);
		SponsorPayPluginMonoBehaviour.PluginInstance.TestFillVideo();
		MyFyberManager.instance.RequestVideoAd();
		details.GetBoostWithVideo();
		Host.Run(1.1f);
		Assert.True(config.HasPowerup);
		Assert.Equal(rc.startPowerupPrice - 1, ProfileManager.GetSoftCurrency());
		Assert.Empty(Host.Exceptions);
	}

	// The gate square across the player's line 10 m ahead, moved side metres to its right.
	static void PlaceAhead(TimeGate gate, Racer player, float side)
	{
		Transform p = player.transform;
		gate.transform.rotation = Quaternion.LookRotation(p.forward, p.up);
		gate.transform.position = p.position + p.forward * 10f - p.up * (SceneBuilder.TubeRadius + 2f) + p.right * side;
	}
}
