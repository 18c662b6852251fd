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

	public bool isPlayer;

	[HideInInspector]
	public Transform cachedTransform;

	public Engine engine;
	public RacerConfig config;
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
	/// Set true when the racer finishes, which raises OnFinishedRace.
	/// </summary>
	public bool FinishedRace
	{
		get { throw new NotImplementedException(); }
		set { throw new NotImplementedException(); }
	}

	/// <summary>
	/// While set, the racer's path is recorded into historyCurrent.
	/// </summary>
	public bool RecordHistory { get; set; }
	public RacerHistory historyCurrent;
	public RacerHistory historyBest;

	void Awake()
	{
		cachedTransform = transform;
	}

	/// <summary>
	/// Called by a CheckPoint trigger the racer passes; raises OnCheckPoint.
	/// </summary>
	public void PassCheckPoint(CheckPoint cp)
	{
		throw new NotImplementedException();
	}

	public void RegisterInput(PlayerControls c)
	{
		throw new NotImplementedException();
	}

	public void DeregisterInput(PlayerControls c)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Fires the held power-up.
	/// </summary>
	public void ActivateAbility()
	{
		throw new NotImplementedException();
	}

	public void NotifiyAbilityUsed(Ability a)
	{
		throw new NotImplementedException();
	}

	public void ApplyStun(float stunPower)
	{
		throw new NotImplementedException();
	}

	public void Collect(Collectable c)
	{
		throw new NotImplementedException();
	}
}
