using System.Collections.Generic;
using UnityEngine;

// The AI flies laps of the ring; checkpoints count only in order; the race object pool.
public class RacerTests
{
	public RacerTests() { Host.Reset(); }

	// The track, a racing RaceController and a racer of the prefab placed on spawn point 0.
	internal static Racer StartScene(bool player, out RaceController rc)
	{
		Track track = SceneBuilder.BuildTrack();
		rc = new GameObject("Race Controller").AddComponent<RaceController>();
		rc.currentEvent = new TimeTrialEvent();
		rc.state = RaceControllerState.Racing;
		GameObject go = (GameObject)Object.Instantiate(SceneBuilder.BuildRacerPrefab(player));
		VectorTransform spawn = track.spawnPoints[0];
		go.transform.position = spawn.position;
		go.transform.rotation = Quaternion.LookRotation(spawn.forward, spawn.up);
		go.SetActive(true);
		Racer racer = go.GetComponent<Racer>();
		rc.racers.Add(racer);
		if (player) rc.Player = racer;
		return racer;
	}

	[Fact]
	public void AiFliesLapsCountedByCheckpointsInOrder()
	{
		RaceController rc;
		Racer racer = StartScene(false, out rc);
		List<int> checkPoints = new List<int>();
		List<int> laps = new List<int>();
		System.Action<Racer, CheckPoint> onCheckPoint = (r, cp) => checkPoints.Add(cp.id);
		System.Action<Racer, int> onLap = (r, lap) => laps.Add(lap);
		Racer.OnCheckPoint += onCheckPoint;
		Racer.OnLapComplete += onLap;
		try
		{
			// The grid is just behind the line: checkpoint 0 is the first one due.
			Host.Run(1f);
			float minHeight = float.MaxValue, maxHeight = 0f;
			for (int i = 0; i < 60 * 120 && laps.Count < 2; i++)
			{
				Host.Step(1f / 60f);
				minHeight = Mathf.Min(minHeight, racer.engine.surfaceInfo.distance);
				maxHeight = Mathf.Max(maxHeight, racer.engine.surfaceInfo.distance);
			}
			Assert.Empty(Host.Exceptions);
			Assert.Equal(new[] { 0, 1, 2, 3, 0 }, checkPoints);
			Assert.Equal(new[] { 1, 2 }, laps);
			Assert.InRange(minHeight, 0.5f, racer.hoverHeight);
			Assert.InRange(maxHeight, racer.hoverHeight, racer.hoverHeight * 2);

			// Flown back into the lap line out of turn: no checkpoint, no lap.
			int counted = checkPoints.Count;
			Transform line = Track.Instance.checkPoints[0].transform;
			racer.transform.position = line.position + line.up * racer.hoverHeight;
			Host.Run(0.1f);
			Assert.Equal(counted, checkPoints.Count);
			Assert.Equal(2, laps.Count);

			int finishes = 0;
			System.Action<Racer> onFinish = r => finishes++;
			Racer.OnFinishedRace += onFinish;
			racer.FinishedRace = true;
			racer.FinishedRace = true;
			Racer.OnFinishedRace -= onFinish;
			Assert.Equal(1, finishes);
			// Distance flown from the grid: over a lap and a bit, minus the jump back.
			Assert.InRange(racer.FinishDistance, Track.Instance.trackLength, Track.Instance.trackLength * 2.5f);
		}
		finally
		{
			Racer.OnCheckPoint -= onCheckPoint;
			Racer.OnLapComplete -= onLap;
		}
	}

	// Off either side of its line by the same turn, the AI steers back alike: damping eases the
	// steer toward zero on both sides.
	[Fact]
	public void AiSteersBackAlikeFromEitherSideOfItsLine()
	{
		Assert.InRange(FirstSteer(0.05f) + FirstSteer(-0.05f), -0.02f, 0.02f);
	}

	// With the same random numbers each time, the plane flies over the tube turned side round it,
	// then takes AI controls whose line runs along the top: the AI's first steering.
	static float FirstSteer(float side)
	{
		Host.Reset();
		Random.InitState(2);
		RaceController rc;
		Racer racer = StartScene(true, out rc);
		foreach (Waypoint w in WaypointController.Instance.waypoints) w.rotation = 0f;
		VectorTransform pose = Track.Instance.GetTransformAtDistance(100f, side, true);
		racer.transform.position = pose.position + pose.up * racer.hoverHeight;
		racer.transform.rotation = Quaternion.LookRotation(pose.forward, pose.up);
		racer.rigidbody.velocity = pose.forward * 30f;
		Host.Step(1f / 60f);
		AIControls ai = racer.gameObject.AddComponent<AIControls>();
		for (int i = 0; i < 60 && ai.steerVelocity == 0f; i++) Host.Step(1f / 60f);
		return ai.inputSteer;
	}

	[Fact]
	public void UpgradesAddToTheBoostAndStunCutsSpeed()
	{
		RaceController rc;
		Racer racer = StartScene(false, out rc);
		Vehicle vehicle = racer.modelController.vehicle;
		vehicle.upgradeBoostStats.boostLevel1.speed = 5f;
		vehicle.upgradeBoostStats.boostLevel2.duration = 1f;
		racer.config.hasBoostUpgrade = true;
		Host.Run(3f);

		VehicleStats.BoostLevel stage1 = racer.engine.GetBoost(1);
		Assert.Equal(vehicle.defaultStats.boostLevel1.speed + 5f, stage1.speed);
		Assert.Equal(vehicle.defaultStats.boostLevel1.duration, stage1.duration);
		Assert.Equal(vehicle.defaultStats.boostLevel2.duration + 1f, racer.engine.GetBoost(2).duration);
		// Stage 0 copies stage 2 but adds nothing, and stage 2 keeps its own speed.
		Assert.Equal(0f, racer.engine.GetBoost(0).speed);
		Assert.Equal(vehicle.defaultStats.boostLevel2.speed, racer.engine.GetBoost(2).speed);

		float speed = racer.rigidbody.velocity.magnitude;
		float power = racer.engine.enginePower;
		Assert.InRange(speed, 10f, 60f);
		racer.ApplyStun(0.5f);
		Assert.Equal(speed * 0.5f, racer.rigidbody.velocity.magnitude, 3);
		Assert.Equal(power * 0.5f, racer.engine.enginePower, 3);
		Assert.Empty(Host.Exceptions);
	}

	class Pooled : MonoBehaviour
	{
		public int spawns;
		void OnSpawn() { spawns++; }
	}

	[Fact]
	public void PoolReusesRecycledInstancesAfterTheDelay()
	{
		RaceInstanceGroup pool = new GameObject("Race Controller").AddComponent<RaceController>().instanceGroup;
		GameObject prefab = new GameObject("Gate");
		prefab.SetActive(false);
		prefab.AddComponent<Pooled>();

		GameObject first = pool.Spawn(prefab);
		Assert.NotSame(prefab, first);
		Assert.True(first.activeSelf);
		pool.Recycle(first, 3f);
		Host.Run(2.9f);
		Assert.True(first.activeSelf);
		Assert.NotSame(first, pool.Spawn(prefab));
		Host.Run(0.2f);
		Assert.False(first.activeSelf);

		Assert.Same(first, pool.Spawn(prefab));
		Assert.True(first.activeSelf);
		Assert.Equal(1, first.GetComponent<Pooled>().spawns);

		// An object the pool never spawned is destroyed, not kept.
		GameObject stranger = new GameObject("Stranger");
		pool.Recycle(stranger);
		Host.Step(0.1f);
		Assert.True(stranger == null);
		Assert.Empty(Host.Exceptions);
	}
}
