using System;
using System.Collections;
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
	public RaceControllerState state;
	public bool IsPaused { get; set; }

	/// <summary>
	/// The same object as RaceState.current, made afresh for each race.
	/// </summary>
	public RaceState raceState
	{
		get { return RaceState.current; }
	}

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

	// The racer prefabs, and the model a ghost replays its lap in.
	public GameObject playerPrefab;
	public GameObject aiPrefab;
	public GameObject ghostPrefab;

	/// <summary>
	/// Seconds the event details (with the start power-up offer) show before the countdown.
	/// </summary>
	public float preStartTime = 3f;
	public int countdownSeconds = 3;

	/// <summary>
	/// The power-up offered for the start, and its price in coins.
	/// </summary>
	public AbilityConfig startPowerup;
	public int startPowerupPrice = 250;

	private GameObject ghost;

	void Awake()
	{
		Instance = this;
		instanceGroup = gameObject.AddComponent<RaceInstanceGroup>();
		// Set at once, so the HUD finds the event when it wakes.
		if (PlayState.current.activeEvent != null)
		{
			currentEvent = PlayState.current.activeEvent;
		}
	}

	/// <summary>
	/// The race scene has loaded: the active event of PlayState is run. A scene without racer
	/// prefabs holds no race to load.
	/// </summary>
	void Start()
	{
		if (currentEvent != null && playerPrefab != null)
		{
			StartCoroutine(RunRace());
		}
	}

	/// <summary>
	/// Load, pre-start, countdown, racing until the player finishes, then the result is saved.
	/// </summary>
	private IEnumerator RunRace()
	{
		RaceState.current = new RaceState();
		currentResult = null;
		SpawnRacers();
		if (OnRaceLoadComplete != null) OnRaceLoadComplete(this);

		SetState(RaceControllerState.PreStart);
		yield return new WaitForSeconds(preStartTime);

		// The HUD counts down when there is one; a scene without a HUD just waits as long.
		SetState(RaceControllerState.Countdown);
		if (HUDController.Instance != null)
		{
			yield return StartCoroutine(HUDController.Instance.Countdown(countdownSeconds));
		}
		else
		{
			yield return new WaitForSeconds(countdownSeconds);
		}

		// The event subscribes in StartEvent, so it hears OnRaceStart.
		currentEvent.StartEvent();
		SetState(RaceControllerState.Racing);
		if (OnRaceStart != null) OnRaceStart(this);

		while (!Player.FinishedRace)
		{
			if (!IsPaused)
			{
				currentEvent.UpdateEvent();
			}
			yield return null;
		}

		IsPaused = false;
		currentEvent.NotifyFinishedEvent();
		SetState(RaceControllerState.Finished);
		if (OnRaceEnd != null) OnRaceEnd(this);
		// The plane flies on under AI controls at post-race speed, and the post-race paths give
		// the racers their fixed cameras.
		Player.gameObject.AddComponent<AIControls>().ForceStart(false);
		foreach (FixedCameraPath path in Track.Instance.postRacePaths)
		{
			path.gameObject.SetActive(true);
		}
		if (HUDController.Instance != null)
		{
			HUDController.Instance.HideHUDElements();
		}
		currentEvent.ExitEvent();
		SaveResult();
	}

	/// <summary>
	/// A classic race fills the grid with AI racers and puts the player at the back; the other
	/// events run the player alone.
	/// </summary>
	private void SpawnRacers()
	{
		List<VectorTransform> spawns = Track.Instance.spawnPoints;
		int aiCount = currentEvent.EventType == RaceEventType.ClassicRace ? spawns.Count - 1 : 0;
		for (int i = 0; i < aiCount; i++)
		{
			SpawnRacer(aiPrefab, spawns[i], null);
		}

		Player = SpawnRacer(playerPrefab, spawns[aiCount], PlayState.current.activeVehicle);
		if (OnPlayerSpawned != null) OnPlayerSpawned(Player);
	}

	/// <summary>
	/// Places a racer of the prefab, and for the player sets the active plane and its upgrades
	/// before the racer wakes.
	/// </summary>
	private Racer SpawnRacer(GameObject prefab, VectorTransform spawn, Vehicle vehicle)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		go.transform.position = spawn.position;
		go.transform.rotation = Quaternion.LookRotation(spawn.forward, spawn.up);
		Racer racer = go.GetComponent<Racer>();
		if (vehicle != null)
		{
			racer.modelController.vehicle = vehicle;
			racer.config.hasSpeedUpgrade = ProfileManager.isUpgradeUnlocked(vehicle, StatType.Speed);
			racer.config.hasAccelerationUpgrade = ProfileManager.isUpgradeUnlocked(vehicle, StatType.Acceleration);
			racer.config.hasHandlingUpgrade = ProfileManager.isUpgradeUnlocked(vehicle, StatType.Handling);
			racer.config.hasBoostUpgrade = ProfileManager.isUpgradeUnlocked(vehicle, StatType.Special);
		}
		racers.Add(racer);
		go.SetActive(true);

		if (HUDController.Instance != null)
		{
			HUDController.Instance.RegisterRacer(racer);
		}
		return racer;
	}

	private void SetState(RaceControllerState newState)
	{
		state = newState;
		if (OnRaceStateChanged != null) OnRaceStateChanged(this, newState);
	}

	/// <summary>
	/// The score goes to the leaderboard; the stars and the event played go to the profile,
	/// through the EventOver menu when the menus exist.
	/// </summary>
	private void SaveResult()
	{
		if (currentResult == null)
		{
			Debug.LogError("No result for " + currentEvent.id);
			return;
		}

		if (LeaderboardController.Instance != null)
		{
			bool isNewHighscore;
			LeaderboardController.Instance.Submit(currentResult, out isNewHighscore);
		}

		if (UIMenuRoot.Global != null)
		{
			GlobalUI.EventOver(currentResult);
		}
		else
		{
			PlayState.current.SetEventResult(currentResult);
		}
	}

	/// <summary>
	/// A race left under way lets its event go, so the event hears no later race.
	/// </summary>
	void OnDestroy()
	{
		if (state == RaceControllerState.Racing && currentEvent != null)
		{
			currentEvent.ExitEvent();
		}
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// Pauses a race under way: game time stops, so racers, projectiles, ghosts and clocks stand
	/// still, the player's controls skip their input and the event is not updated. The pause menu
	/// opens when the menus exist.
	/// </summary>
	public void PauseRace()
	{
		if (state == RaceControllerState.Racing)
		{
			IsPaused = true;
			Time.timeScale = 0f;
			if (UIMenuRoot.Global != null)
			{
				GlobalUI.Pause();
			}
		}
	}

	/// <summary>
	/// Goes on with a paused race.
	/// </summary>
	public void ResumeRace()
	{
		IsPaused = false;
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Gives the player a power-up for the start, paid for by a watched video (true) or by coins
	/// (false).
	/// </summary>
	public void GetStartPowerup(bool withVideo)
	{
		if (Player == null || Player.config.HasPowerup)
		{
			return;
		}

		if (withVideo)
		{
			if (AdController.Instance == null || !AdController.Instance.CanShowRewardedVideo())
			{
				Debug.Log("No video for the start power-up");
				return;
			}
			AdController.Instance.ShowRewardedVideo(delegate(bool watched) {
				if (watched)
				{
					Player.config.SetPowerupAbility(startPowerup);
				}
			});
		}
		else if (ProfileManager.GetSoftCurrency() >= startPowerupPrice)
		{
			ProfileManager.AddSoftCurrency(-startPowerupPrice);
			Player.config.SetPowerupAbility(startPowerup);
		}
		else
		{
			Debug.Log("Not enough coins for the start power-up");
		}
	}

	/// <summary>
	/// Spawns a ghost racer that replays history with the given config.
	/// </summary>
	public void SpawnGhost(RacerHistory history, RacerConfig config)
	{
		if (ghost != null)
		{
			Destroy(ghost);
		}

		ghost = ghostPrefab != null ? (GameObject)Instantiate(ghostPrefab) : new GameObject("Ghost");
		ghost.SetActive(true);
		RacerGhost replay = ghost.AddComponent<RacerGhost>();
		replay.history = history;
		replay.config = config;
	}
}
