using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One plane in a race, driven by the player or the AI: its physics engine and tuning, its place
/// on the track, laps and position, its power-up and its effects. Its static events report
/// checkpoints, laps and the finish.
/// </summary>
public class Racer : MonoBehaviour
{
	public static event Action<Racer, CheckPoint> OnCheckPoint;
	public static event Action<Racer, int> OnLapComplete;
	public static event Action<Racer> OnFinishedRace;
	public static event Action<Racer, Collectable> OnCollect;

	public bool isPlayer;

	[HideInInspector]
	public Transform cachedTransform;

	public Engine engine;
	public RacerConfig config = new RacerConfig();
	public VehicleModelController modelController;
	public RacerFXController fxController;
	public RacerAudioController audioController;
	public FixedCameraTarget fixedCameraTarget;
	public SphereCollider coinCollider;

	/// <summary>
	/// The control inputs that drive this racer.
	/// </summary>
	public List<BaseControls> controlInputs = new List<BaseControls>();

	// Hover and handling tuning read by the engine.
	public float hoverHeight;
	public float alignmentSmoothing;
	public AnimationCurve hoverPowerCurve;
	public AnimationCurve hoverDampingCurve;
	public AnimationCurve steerAltitudeCurve;
	public AnimationCurve thrustAltitudeCurve;

	/// <summary>
	/// Scales the racer's physics step; must stay nonzero.
	/// </summary>
	public float timeScale = 1f;

	/// <summary>
	/// Scales how fast abilities recharge; 1 is normal.
	/// </summary>
	public float abilityRechargeFactor = 1f;

	/// <summary>
	/// The nearest track sample to the racer.
	/// </summary>
	public TrackPointInfo trackPointInfo;
	public Waypoint waypoint;

	public float CurrentSpeed { get; set; }
	public int CurrentLap { get; set; }
	public int PositionInRace { get; set; }
	public float FinishDistance { get; set; }
	/// <summary>
	/// Distance flown along the track since the start.
	/// </summary>
	public float DistanceTravelled { get { return distanceTravelled; } }

	/// <summary>
	/// Set true when the racer finishes, which raises OnFinishedRace.
	/// </summary>
	public bool FinishedRace
	{
		get { return finishedRace; }
		set
		{
			if (value && !finishedRace)
			{
				finishedRace = true;
				FinishDistance = distanceTravelled;
				if (OnFinishedRace != null) OnFinishedRace(this);
			}
			finishedRace = value;
		}
	}

	/// <summary>
	/// While set, the racer's path is recorded into historyCurrent.
	/// </summary>
	public bool RecordHistory { get; set; }
	public RacerHistory historyCurrent = new RacerHistory();
	public RacerHistory historyBest;

	private bool finishedRace;
	// Checkpoint 0, the lap line, is due first: lap 0 is the run-up to its first crossing.
	private int nextCheckPoint;
	private int lapsStarted;
	// Distance flown along the track since the start, read as FinishDistance at the finish.
	private float distanceTravelled;
	// The coin collider's own radius. A magnet widens it only for the frames it runs.
	private float coinRadius;

	void Awake()
	{
		cachedTransform = transform;
		engine = new Engine(this);
		// Found at once, since controls may read it before the first physics step.
		trackPointInfo = Track.Instance.FindNearestTrackPoint(cachedTransform.position);
		coinRadius = coinCollider.radius;
		// The fixed camera target needs its racer before any camera path makes it follow.
		if (fixedCameraTarget != null)
		{
			fixedCameraTarget.SetRacer(this);
		}
	}

	/// <summary>
	/// By now the spawner has placed the racer and set its vehicle and config.
	/// </summary>
	void Start()
	{
		engine.ReloadConfig();
		trackPointInfo = Track.Instance.FindNearestTrackPoint(cachedTransform.position);
	}

	/// <summary>
	/// The coin collider takes its own radius back each frame; a running magnet widens it again
	/// after this.
	/// </summary>
	void Update()
	{
		coinCollider.radius = coinRadius;
	}

	/// <summary>
	/// One physics step: the nearest track point, the mixed control inputs, then the engine.
	/// </summary>
	void FixedUpdate()
	{
		Track track = Track.Instance;
		TrackPointInfo point = track.FindNearestTrackPoint(cachedTransform.position);
		// Wrapped into half a lap either way, so crossing the line adds a small step.
		float delta = point.distance - trackPointInfo.distance;
		delta = delta > track.trackLength * 0.5f ? delta - track.trackLength : delta < -track.trackLength * 0.5f ? delta + track.trackLength : delta;
		distanceTravelled += delta;
		trackPointInfo = point;

		float steer = 0f;
		float thrust = 0f;
		foreach (BaseControls c in controlInputs)
		{
			Vector2 input = c.InputData;
			steer += input.x;
			thrust += input.y;
		}
		engine.SetInput(Mathf.Clamp(thrust, -1, 1), Mathf.Clamp(steer, -1, 1));
		engine.Update(trackPointInfo, Time.deltaTime);

		if (RecordHistory)
		{
			historyCurrent.Record(Time.time, cachedTransform.position, cachedTransform.rotation);
		}
	}

	/// <summary>
	/// Called by a CheckPoint trigger the racer passes; raises OnCheckPoint. Only the checkpoint
	/// due next counts; crossing checkpoint 0 in turn also raises OnLapComplete.
	/// </summary>
	public void PassCheckPoint(CheckPoint cp)
	{
		if (cp.id != nextCheckPoint)
		{
			return;
		}

		nextCheckPoint = (cp.id + 1) % Track.Instance.checkPoints.Count;

		if (OnCheckPoint != null) OnCheckPoint(this, cp);

		if (cp.id == 0)
		{
			lapsStarted++;
			if (OnLapComplete != null) OnLapComplete(this, lapsStarted);
			// Each lap is recorded afresh, so a copy taken at the line holds the lap just flown.
			historyCurrent = new RacerHistory();
		}
	}

	public void RegisterInput(PlayerControls c)
	{
		if (!controlInputs.Contains(c))
		{
			controlInputs.Add(c);
		}
	}

	public void DeregisterInput(PlayerControls c)
	{
		controlInputs.Remove(c);
	}

	/// <summary>
	/// Fires the held power-up.
	/// </summary>
	public void ActivateAbility()
	{
		if (config.HasPowerup)
		{
			Ability ability = config.GetPowerupAbility();
			if (ability.Activate(this, null))
			{
				NotifiyAbilityUsed(ability);
			}
		}
	}

	/// <summary>
	/// An ability took effect on this racer, fired by it or given by a boost pad: its sound plays.
	/// </summary>
	public void NotifiyAbilityUsed(Ability a)
	{
		if (a.config.fxAudio != null)
		{
			audioController.boostSource.PlayOneShot(a.config.fxAudio);
		}
	}

	/// <summary>
	/// The racer loses the fraction stunPower of its speed and engine power.
	/// </summary>
	public void ApplyStun(float stunPower)
	{
		engine.stunPower = stunPower;
		engine.enginePower *= 1f - stunPower;
		rigidbody.velocity *= 1f - stunPower;
	}

	/// <summary>
	/// Called by a pickup as the racer collects it; raises OnCollect.
	/// </summary>
	public void Collect(Collectable c)
	{
		if (OnCollect != null) OnCollect(this, c);
	}
}
