using System;
using UnityEngine;

/// <summary>
/// Does the host's part: builds the race scene, spawns one AI racer on the grid and steps frames
/// until it has flown two laps (or two minutes pass), printing each lap line it crosses.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Host.LogToConsole = false;
		Track track = SceneBuilder.BuildTrack();
		Console.WriteLine("Track: " + track.controlPoints.Length + " control points, " + track.checkPoints.Count + " checkpoints, " + track.trackLength.ToString("0") + " m a lap");

		RaceController raceController = new GameObject("Race Controller").AddComponent<RaceController>();
		raceController.currentEvent = new ClassicRaceEvent();
		raceController.state = RaceControllerState.Racing;

		GameObject racerObject = (GameObject)UnityEngine.Object.Instantiate(SceneBuilder.BuildRacerPrefab(false));
		VectorTransform spawn = track.spawnPoints[0];
		racerObject.transform.position = spawn.position;
		racerObject.transform.rotation = Quaternion.LookRotation(spawn.forward, spawn.up);
		racerObject.SetActive(true);
		Racer racer = racerObject.GetComponent<Racer>();
		raceController.racers.Add(racer);

		// The line is crossed once leaving the grid, then once per lap flown.
		int crossings = 0;
		float lapStart = 0f;
		Racer.OnLapComplete += (r, lap) =>
		{
			if (r != racer)
			{
				return;
			}
			if (crossings > 0)
			{
				Console.WriteLine("Lap " + crossings + ": " + (Time.time - lapStart).ToString("0.00") + " s");
			}
			crossings++;
			lapStart = Time.time;
		};

		while (crossings < 3 && Time.time < 120f)
		{
			Host.Step(1f / 60f);
		}
		Console.WriteLine(crossings < 3 ? "Time limit reached after " + Math.Max(crossings - 1, 0) + " laps" : "Two laps flown");
		foreach (Exception e in Host.Exceptions)
		{
			Console.WriteLine(e.Message);
		}
	}
}
