using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs one race: loads it, counts down, starts it, keeps the racers and the race state, pauses
/// and ends it. Its static events tell the HUD, the controls and the events what happens.
/// </summary>
public class RaceController : MonoBehaviour
{
	public static RaceController Instance { get; set; }

	public static event Action<RaceController> OnRaceLoadComplete;
	public static event Action<RaceController> OnRaceStart;
	public static event Action<RaceController> OnRaceEnd;
	public static event Action<RaceController, RaceControllerState> OnRaceStateChanged;
	public static event Action<Racer> OnPlayerSpawned;
	public static event Action<Racer> OnPlayerDestroyed;

	public AbstractEvent currentEvent;
	public EventResult currentResult;
	public RaceState raceState;
	public RaceControllerState state;
	public bool IsPaused { get; set; }

	public Racer Player { get; set; }
	public List<Racer> racers = new List<Racer>();

	/// <summary>
	/// Sets how fast each AI racer aims to go.
	/// </summary>
	public RaceAIScript aiRaceScript = new RaceAIScript();

	/// <summary>
	/// Pool that race objects (ability effects, projectiles, time gates) are spawned from and
	/// recycled to.
	/// </summary>
	public RaceInstanceGroup instanceGroup;

	void Awake()
	{
		Instance = this;
		instanceGroup = gameObject.AddComponent<RaceInstanceGroup>();
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// Pauses a race under way; the player's controls then skip their input.
	/// </summary>
	public void PauseRace()
	{
		if (state == RaceControllerState.Racing)
		{
			IsPaused = true;
		}
	}

	/// <summary>
	/// Gives the player a power-up for the start, paid for by a watched video (true) or by coins
	/// (false).
	/// </summary>
	public void GetStartPowerup(bool withVideo)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Spawns a ghost racer that replays history with the given config.
	/// </summary>
	public void SpawnGhost(RacerHistory history, RacerConfig config)
	{
		throw new NotImplementedException();
	}
}
