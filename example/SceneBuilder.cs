using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Builds in code what the race scene and its assets would hold: the settings asset, a ring-shaped
/// track (control points, surfaces, samples, checkpoints, waypoints, spawn points), the racer
/// prefabs and the race controller.
/// </summary>
public static partial class SceneBuilder
{
	public const float RingRadius = 160f;
	public const float TubeRadius = 12f;
	public const int ControlPointCount = 8;
	public const int SegmentsPerPoint = 24;
	public const int CheckPointCount = 4;
	public const int WaypointCount = 16;
	public const int SpawnPointCount = 6;
	public const string RaceSceneName = "Ring";

	/// <summary>
	/// A clockwise ring (seen from above) round the origin: a solid tube the racers hover over,
	/// checkpoint 0 at distance 0 as the lap line, and the spawn grid just behind it.
	/// </summary>
	public static Track BuildTrack()
	{
		// Built inactive, so Awake sees the serialized data as it would on scene load.
		GameObject root = new GameObject("Track");
		root.SetActive(false);
		Track track = root.AddComponent<Track>();
		// The grid stands just behind the lap line, so checkpoint 0 is the first one due.
		track.spawnDistance = -15f;
		track.spawnDistanceSpacing = 8f;
		track.spawnHeight = 2f;

		int n = ControlPointCount;
		// Bezier handles of this length make each section a close fit to a circular arc.
		float handle = 4f / 3f * (float)Math.Tan(Math.PI / (2 * n)) * RingRadius;
		TrackControlPoint[] controlPoints = new TrackControlPoint[n];
		for (int i = 0; i < n; i++)
		{
			float angle = 2 * Mathf.PI * i / n;
			GameObject go = new GameObject(Track.CONTROL_POINT_NAME + i);
			go.transform.parent = root.transform;
			go.transform.position = new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle)) * RingRadius;
			go.transform.rotation = Quaternion.LookRotation(new Vector3(Mathf.Cos(angle), 0, -Mathf.Sin(angle)), Vector3.up);
			TrackControlPoint controlPoint = go.AddComponent<TrackControlPoint>();
			controlPoint.track = track;
			controlPoint.index = i;
			controlPoint.inTangent = handle;
			controlPoint.outTangent = handle;
			controlPoints[i] = controlPoint;
		}
		track.controlPoints = controlPoints;

		List<TrackPointInfo> points = new List<TrackPointInfo>();
		for (int i = 0; i < n; i++)
		{
			TrackControlPoint controlPoint = controlPoints[i];
			controlPoint.next = track.GetNextControlPoint(controlPoint);
			controlPoint.previous = track.GetPreviousControlPoint(controlPoint);
			controlPoint.surfaceType = SurfaceType.Solid;
			controlPoint.solidSurface = MakeSurface(controlPoint.transform, controlPoint.next.transform, controlPoint.outTangent, controlPoint.next.inTangent);
			controlPoint.surface = controlPoint.solidSurface;
			Sample(controlPoint, points);
		}
		track.points = points.ToArray();

		// The cache closes the loop: its last entry is the first sample again, one lap along.
		Vector3[] line = new Vector3[points.Count + 1];
		for (int i = 0; i < points.Count; i++)
		{
			line[i] = points[i].position;
		}
		line[points.Count] = points[0].position;
		track.pointDistanceCache = new PolyLine(line);
		track.trackLength = track.pointDistanceCache.GetDistanceAtIndex(points.Count);

		root.SetActive(true);

		AddCheckPoints(track);
		AddWaypoints(track);
		AddSpawnPoints(track);
		AddCameraPaths(track);
		return track;
	}

	/// <summary>
	/// The settings asset, held by a ServiceManager beside the string tables and the game's
	/// controllers: one league with a classic race, a time trial and a time extension run on the
	/// track of the race scene, two planes and one coin pack. The race and title scenes are
	/// registered with the host.
	/// </summary>
	public static GameSettings BuildSettings()
	{
		GameSettings settings = new GameSettings();
		settings.fuelPerRace = 1;
		settings.secondsPerFuel = 300f;
		League league = new League();
		league.id = "league1";
		league.title = "LEAGUE_1";
		league.isDefault = true;
		ClassicRaceEvent classic = new ClassicRaceEvent();
		classic.aiDifficulty = 0.9f;
		TimeTrialEvent trial = new TimeTrialEvent();
		trial.laps = 2;
		trial.timeOneStar = 26f;
		trial.timeTwoStar = 22f;
		trial.timeThreeStar = 18f;
		TimeExtensionEvent extension = new TimeExtensionEvent();
		extension.startTime = 12f;
		extension.timePerGate = 4f;
		extension.distanceOneStar = 1000f;
		extension.distanceTwoStar = 2000f;
		extension.distanceThreeStar = 3000f;
		extension.timeGatePrefab = BuildTimeGatePrefab();
		league.events.Add(classic);
		league.events.Add(trial);
		league.events.Add(extension);
		// The events' track, an asset named after the race scene it is played in.
		GameObject ring = new GameObject(RaceSceneName);
		ring.SetActive(false);
		Track ringTrack = ring.AddComponent<Track>();
		UnityEngine.Object.DontDestroyOnLoad(ring);
		Host.Scenes[RaceSceneName] = () => BuildRaceScene();
		Host.Scenes[TitleUI.SceneName] = () => BuildTitleScene();
		foreach (AbstractEvent e in league.events)
		{
			e.id = e.name = e.EventType.ToString();
			e.leaderboardId = "leaderboard." + e.id;
			e.track = ringTrack;
		}
		settings.leagues.Add(league);

		Vehicle first = BuildVehicle("Plane");
		Vehicle second = BuildVehicle("Plane 2");
		second.defaultStats.enginePower = 50f;
		VehicleClass planes = new VehicleClass();
		planes.vehicles = new Vehicle[] { first, second };
		planes.defaultVehicle = first;
		planes.unlocked = true;
		settings.vehicleClasses.Add(planes);
		foreach (Vehicle v in planes.vehicles)
		{
			v.maxFuel = 10;
			v.price = new PricingTier();
			v.price.value = v.price.defaultValue = v == first ? 0 : 2000;
			v.refuelPrice = new PricingTier();
			v.refuelPrice.value = 50;
			settings.storeItems.Add(v.myIap);
		}

		StoreProduct pack = new StoreProduct();
		pack.productId = "coins1";
		pack.deviceProductId = pack.androidProductId = "store.coins1";
		pack.isConsumable = true;
		pack.softCurrency = 1000;
		settings.storeItems.Add(pack);
		settings.coinPacks.Add(pack);

		// The services and the gate prefab (an asset) outlive scene loads.
		GameObject services = BuildServices(settings);
		services.AddComponent<LeaderboardController>();
		services.AddComponent<GameSocialController>();
		AddPowerups(settings);
		UnityEngine.Object.DontDestroyOnLoad(services);
		UnityEngine.Object.DontDestroyOnLoad(extension.timeGatePrefab);
		return settings;
	}

	/// <summary>
	/// The services object: the string tables, the ServiceManager holding the settings, and the
	/// audio, store, analytics, achievement, fuel and ad controllers.
	/// </summary>
	public static GameObject BuildServices(GameSettings settings)
	{
		GameObject services = new GameObject("Services");
		AddStringTables(services);
		services.AddComponent<ServiceManager>().settings = settings;
		services.AddComponent<AudioManager>();
		services.AddComponent<StoreController>();
		services.AddComponent<AnalyticsController>();
		services.AddComponent<AchievementController>();
		services.AddComponent<FuelManager>();
		services.AddComponent<AdController>();
		return services;
	}

	/// <summary>
	/// The string tables the game ships, on the given object.
	/// </summary>
	public static void AddStringTables(GameObject go)
	{
		go.AddComponent<StringTableManager>().xmlAsset = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Localization.xml")));
	}

	/// <summary>
	/// The race scene of PlayState's active event: the track, the overlay the time gates flash, the
	/// race controller with the racer prefabs and the start power-up (the leader's first), the tilt
	/// controller and the HUD. Its first frame starts the race.
	/// </summary>
	public static RaceController BuildRaceScene()
	{
		Track track = BuildTrack();

		GameObject overlay = new GameObject("Overlay");
		overlay.SetActive(false);
		overlay.AddComponent<MeshRenderer>();
		OverlayController overlayController = overlay.AddComponent<OverlayController>();
		overlayController.material = new Material((Shader)null);
		overlayController.uiCamera = new GameObject("UI Camera").AddComponent<Camera>();
		overlay.SetActive(true);
		new GameObject("Race Camera").AddComponent<Camera>().gameObject.AddComponent<RaceCamera>();

		RaceController rc = new GameObject("Race Controller").AddComponent<RaceController>();
		rc.playerPrefab = BuildRacerPrefab(true);
		rc.aiPrefab = BuildRacerPrefab(false);
		rc.preStartTime = 1f;
		rc.startPowerup = ServiceManager.Settings.positionAbilities[0].abilities[0];
		AddPickups(rc, track);
		new GameObject("Tilt").AddComponent<TiltController>();
		BuildHud();
		return rc;
	}

	/// <summary>
	/// A gate round the track's centre line: the opening, hover height above the surface at the
	/// gate's rotation, with a barrier either side. Each trigger passes the hit to the gate.
	/// </summary>
	public static GameObject BuildTimeGatePrefab()
	{
		GameObject go = new GameObject("Time Gate");
		go.SetActive(false);
		go.AddComponent<AudioSource>();
		TimeGate gate = go.AddComponent<TimeGate>();
		gate.overlayGradientHit = new Gradient();
		gate.overlayGradientMiss = new Gradient();
		GateTrigger(go, "Gate", "OnGateHit", 0f, 12f);
		GateTrigger(go, "Barrier Left", "OnBarrierHit", -12f, 12f).AddComponent<Barrier>();
		GateTrigger(go, "Barrier Right", "OnBarrierHit", 12f, 12f).AddComponent<Barrier>();
		return go;
	}

	static GameObject GateTrigger(GameObject gate, string name, string handler, float side, float width)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = gate.transform;
		go.transform.localPosition = new Vector3(side, TubeRadius + 2f, 0f);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, 6f, 4f);
		box.isTrigger = true;
		TriggerEventPass pass = go.AddComponent<TriggerEventPass>();
		pass.target = gate;
		pass.triggerEnterHandler = handler;
		pass.triggerExitHandler = "";
		pass.triggerStayHandler = "";
		return go;
	}

	// The section from one control point to the next, in the first one's local space.
	static SolidArc MakeSurface(Transform from, Transform to, float outTangent, float inTangent)
	{
		Quaternion toLocal = Quaternion.Inverse(from.rotation);
		SurfaceCurve curve = new SurfaceCurve();
		curve.start = Vector3.zero;
		curve.startTangent = Vector3.forward * outTangent;
		curve.end = toLocal * (to.position - from.position);
		curve.endTangent = curve.end - toLocal * to.forward * inTangent;
		curve.startUp = Vector3.up;
		curve.endUp = toLocal * to.up;

		SolidArc surface = new SolidArc();
		surface.curve = curve;
		surface.size = Constant(TubeRadius);
		surface.hoverFactor = Constant(1f);
		surface.rotationFactor = Constant(1f);
		surface.steerFactor = Constant(1f);
		return surface;
	}

	// The control point's samples, evenly spaced in time, with distances running on from the last.
	static void Sample(TrackControlPoint controlPoint, List<TrackPointInfo> points)
	{
		Transform t = controlPoint.transform;
		TrackSurface surface = controlPoint.Surface;
		controlPoint.segmentPoints = new TrackPointInfo[SegmentsPerPoint];
		for (int s = 0; s < SegmentsPerPoint; s++)
		{
			float time = (float)s / SegmentsPerPoint;
			Vector3 position = t.TransformPoint(surface.curve.Position(time));
			float distance = points.Count == 0 ? 0 : points[points.Count - 1].distance + Vector3.Distance(points[points.Count - 1].position, position);
			TrackPointInfo point = new TrackPointInfo(controlPoint.index, s, time, distance, position,
				t.TransformDirection(surface.curve.Direction(time)), t.TransformDirection(surface.GetUpVector(time)));
			controlPoint.segmentPoints[s] = point;
			points.Add(point);
		}
	}

	// Box triggers across the track at even distances, in order; checkpoint 0 is the lap line.
	static void AddCheckPoints(Track track)
	{
		track.checkPoints = new List<CheckPoint>();
		for (int i = 0; i < CheckPointCount; i++)
		{
			VectorTransform pose = track.GetTransformAtDistance(track.trackLength * i / CheckPointCount, 0f);
			GameObject go = new GameObject("Check Point " + i);
			go.transform.parent = track.transform;
			go.transform.position = pose.position;
			go.transform.rotation = Quaternion.LookRotation(pose.forward, pose.up);
			CheckPoint checkPoint = go.AddComponent<CheckPoint>();
			checkPoint.id = i;
			BoxCollider box = go.GetComponent<BoxCollider>();
			box.size = track.checkPointSize;
			box.isTrigger = true;
			track.checkPoints.Add(checkPoint);
		}
	}

	// The AI line weaves a little either side of the top of the tube.
	static void AddWaypoints(Track track)
	{
		GameObject go = new GameObject("Waypoints");
		go.transform.parent = track.transform;
		WaypointController controller = go.AddComponent<WaypointController>();
		controller.waypoints = new Waypoint[WaypointCount];
		for (int i = 0; i < WaypointCount; i++)
		{
			Waypoint waypoint = new Waypoint();
			waypoint.point = track.GetTrackPointAtDistance(track.trackLength * i / WaypointCount);
			waypoint.rotation = MathUtility.FractPart(0.08f * Mathf.Sin(4 * Mathf.PI * i / WaypointCount));
			waypoint.rotationError = 0.02f;
			controller.waypoints[i] = waypoint;
		}
	}

	// A grid of two columns either side of spawnAngle, rows spawnDistanceSpacing apart back from
	// spawnDistance, spawnHeight above the surface.
	static void AddSpawnPoints(Track track)
	{
		track.spawnPoints = new List<VectorTransform>();
		for (int i = 0; i < SpawnPointCount; i++)
		{
			float side = i % 2 == 0 ? -0.5f : 0.5f;
			VectorTransform pose = track.GetTransformAtDistance(track.spawnDistance - (i / 2) * track.spawnDistanceSpacing, track.spawnAngle + side * track.spawnAngleSpacing, true);
			pose.position += pose.up * track.spawnHeight;
			track.spawnPoints.Add(pose);
		}
	}

	// Paths for the fixed cameras after the race, each beside the track half a lap apart. They
	// stay inactive until a racer's fixed camera target follows one.
	static void AddCameraPaths(Track track)
	{
		track.postRacePaths = new List<FixedCameraPath>();
		for (int i = 0; i < 2; i++)
		{
			VectorTransform pose = track.GetTransformAtDistance(track.trackLength * (i + 0.5f) / 2, 0f);
			GameObject go = new GameObject("Camera Path " + i);
			go.SetActive(false);
			go.transform.parent = track.transform;
			go.transform.position = pose.position;
			FixedCameraPath path = go.AddComponent<FixedCameraPath>();
			go.GetComponent<SphereCollider>().radius = 30f;
			path.curve = new PolyCurve();
			path.tension = 0.5f;
			path.subdivisionAngle = 5f;
			Vector3 side = Vector3.Cross(pose.up, pose.forward) * 35f;
			path.controlPoints = new List<Vector3> { side + pose.up * 25f - pose.forward * 40f, side + pose.up * 30f, side + pose.up * 25f + pose.forward * 40f };
			path.UpdatePath();
			track.postRacePaths.Add(path);
		}
	}

	/// <summary>
	/// A racer prefab, kept inactive as a prefab asset is: the pool's Spawn (or Instantiate and
	/// SetActive) makes a live racer of it. The player's racer takes its input from the scene's
	/// DeviceControls (BuildDeviceControls); an AI racer carries AIControls, which needs a
	/// RaceController when it wakes.
	/// </summary>
	public static GameObject BuildRacerPrefab(bool player)
	{
		GameObject go = new GameObject(player ? "Player Racer" : "AI Racer");
		go.SetActive(false);
		// The engine made in the racer's Awake reads the rigidbody, so it comes first.
		go.AddComponent<Rigidbody>();
		go.AddComponent<SphereCollider>().radius = 1.5f;
		Racer racer = player ? go.AddComponent<PlayerRacer>() : go.AddComponent<Racer>();
		racer.isPlayer = player;
		racer.hoverHeight = 2f;
		racer.alignmentSmoothing = 5f;
		// A spring of 15 per metre toward the hover height, up to 6 m from the surface.
		racer.hoverPowerCurve = new AnimationCurve(new Keyframe(0f, 30f, -15f, -15f), new Keyframe(2f, 0f, -15f, -15f), new Keyframe(6f, -60f, -15f, 0f));
		racer.hoverDampingCurve = Constant(6f);
		// Steering and thrust fade as the racer leaves the surface.
		racer.steerAltitudeCurve = Linear(4f, 1f, 20f, 0.2f);
		racer.thrustAltitudeCurve = Linear(4f, 1f, 20f, 0.5f);
		racer.fxController = go.AddComponent<RacerFXController>();
		racer.audioController = go.AddComponent<RacerAudioController>();
		if (!player)
		{
			go.AddComponent<AIControls>();
		}

		GameObject model = new GameObject("Model");
		model.transform.parent = go.transform;
		racer.modelController = model.AddComponent<VehicleModelController>();
		racer.modelController.vehicle = BuildVehicle();

		GameObject coins = new GameObject("Coin Collider");
		coins.transform.parent = go.transform;
		racer.coinCollider = coins.AddComponent<SphereCollider>();
		racer.coinCollider.radius = 2f;
		racer.coinCollider.isTrigger = true;

		GameObject cameraTarget = new GameObject("Camera Target");
		cameraTarget.transform.parent = go.transform;
		racer.fixedCameraTarget = cameraTarget.AddComponent<FixedCameraTarget>();
		if (player)
		{
			// The chase targets look at the plane; the cockpit looks ahead and follows at once.
			AddCameraTarget(go, CameraTarget.Mode.ChaseFar, new Vector3(0f, 4f, -12f), 0.1f, go.transform);
			AddCameraTarget(go, CameraTarget.Mode.ChaseClose, new Vector3(0f, 2.5f, -7f), 0.05f, go.transform);
			AddCameraTarget(go, CameraTarget.Mode.Cockpit, new Vector3(0f, 0.8f, 0.5f), 0f, null);
		}
		return go;
	}

	// A camera target of the mode on the racer, turning with the plane.
	static void AddCameraTarget(GameObject racer, CameraTarget.Mode mode, Vector3 position, float smoothing, Transform lookAt)
	{
		GameObject go = new GameObject(mode.ToString());
		go.transform.parent = racer.transform;
		go.transform.localPosition = position;
		CameraTarget target = go.AddComponent<CameraTarget>();
		target.mode = mode;
		target.orientation = CameraTarget.Orientation.ObjectUp;
		target.positionSmoothing = target.rotationSmoothing = smoothing;
		target.target = lookAt;
	}

	/// <summary>
	/// A plane asset with its handling and boost stats; its upgrades add nothing.
	/// </summary>
	public static Vehicle BuildVehicle()
	{
		Vehicle vehicle = new Vehicle();
		vehicle.name = "Plane";
		vehicle.id = "plane";
		vehicle.vehicleName = "Plane";
		VehicleStats stats = new VehicleStats();
		stats.linearDrag = 0.02f;
		stats.lateralDrag = 0.5f;
		stats.gravityStrength = 30f;
		stats.enginePower = 45f;
		stats.accelerationPower = 20f;
		stats.decelerationPower = 10f;
		stats.hoverStrength = 1f;
		stats.turnSpeed = 150f;
		stats.boostLevel1 = Boost(1.5f, 15f);
		stats.boostLevel2 = Boost(2f, 25f);
		stats.boostLevel3 = Boost(2.5f, 35f);
		vehicle.defaultStats = stats;
		vehicle.upgradeHandlingStats = new VehicleStats();
		vehicle.upgradeAccelerationStats = new VehicleStats();
		vehicle.upgradeSpeedStats = new VehicleStats();
		vehicle.upgradeBoostStats = new VehicleStats();
		return vehicle;
	}

	/// <summary>
	/// A plane of the settings, named id: the model the carousel shows and its real-money product,
	/// with the store's id for it.
	/// </summary>
	public static Vehicle BuildVehicle(string id)
	{
		Vehicle vehicle = BuildVehicle();
		vehicle.name = vehicle.id = vehicle.vehicleName = id;
		vehicle.prefab = new GameObject(id).AddComponent<VehicleModelController>();
		vehicle.prefab.vehicle = vehicle;
		vehicle.myIap = new StoreProduct();
		vehicle.myIap.productId = id + "iap";
		vehicle.myIap.deviceProductId = vehicle.myIap.androidProductId = "store." + vehicle.myIap.productId;
		vehicle.myIap.plane = vehicle;
		UnityEngine.Object.DontDestroyOnLoad(vehicle.prefab.gameObject);
		return vehicle;
	}

	/// <summary>
	/// The player's controls as the race HUD holds them; they wake inactive until the race starts.
	/// </summary>
	public static DeviceControls BuildDeviceControls()
	{
		return new GameObject("Device Controls").AddComponent<DeviceControls>();
	}

	static VehicleStats.BoostLevel Boost(float duration, float speed)
	{
		VehicleStats.BoostLevel boost = new VehicleStats.BoostLevel();
		boost.duration = duration;
		boost.speed = speed;
		boost.hoverForceFactor = 1f;
		boost.fxColor = Color.white;
		return boost;
	}

	static AnimationCurve Linear(float fromTime, float fromValue, float toTime, float toValue)
	{
		float slope = (toValue - fromValue) / (toTime - fromTime);
		return new AnimationCurve(new Keyframe(0f, fromValue), new Keyframe(fromTime, fromValue, 0f, slope), new Keyframe(toTime, toValue, slope, 0f));
	}

	static AnimationCurve Constant(float value)
	{
		return new AnimationCurve(new Keyframe(0f, value), new Keyframe(1f, value));
	}
}
