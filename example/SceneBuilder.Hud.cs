/*
 * Builds the race HUD as a tree of named GameObjects under one root and returns its HUDController
 * with every panel's labels, sprites and sliders wired. The root is switched off first and on only
 * at the end, and Child parents each new object before adding its component, so no component added
 * here wakes until all fields are set. Panel gives each panel object the shared widget and toggle,
 * Label and Child make the named children, and Message and Hint build the plain data that
 * HUDController and EventDetailsHUD keep.
 */
using System;
using UnityEngine;

/// <summary>
/// The race HUD as the race scene holds it: the HUDController root with its panels, the player's
/// device controls and the pause button. Built after the RaceController, whose event the panels
/// read when they wake.
/// </summary>
public static partial class SceneBuilder
{
	public static HUDController BuildHud()
	{
		GameObject root = new GameObject("HUD");
		// While this is off, every object parented under it is inactive in the hierarchy, so their
		// components get no Awake or OnEnable yet.
		root.SetActive(false);
		root.AddComponent<ControlGroup>();
		HUDController hud = root.AddComponent<HUDController>();
		hud.uiCamera = root.AddComponent<Camera>();
		hud.rotationArrows = new GameObject("Arrows");
		hud.rotationArrows.transform.parent = root.transform;
		hud.rotationArrowsSolid = new UISprite[] { Child<UISprite>(hud.rotationArrows, "Left"), Child<UISprite>(hud.rotationArrows, "Right") };
		hud.finalLapAnimationData = Message(Color.white);
		// Both messages share the same rise and fade curves; only the tint differs, the time gate
		// one being green (0.4, 1, 0.4).
		hud.timeGateUIAnimationData = Message(new Color(0.4f, 1f, 0.4f, 1f));

		// Labels given root as parent, as here and for the progress bar, time left, coins, speed
		// and result, sit beside their panel object rather than under it.
		Panel<CountdownHUD>(root).label = Label(root, "Count");
		LapCountHUD laps = Panel<LapCountHUD>(root);
		laps.lapCurrent = Label(laps.gameObject, "Lap");
		laps.lapCount = Label(laps.gameObject, "Laps");
		RacePositionHUD position = Panel<RacePositionHUD>(root);
		position.position = Label(position.gameObject, "Position");
		position.racerCount = Label(position.gameObject, "Racers");
		Panel<RaceProgressHUD>(root).bar = Child<UISlider>(root, "Progress Bar");
		Panel<TimeExtensionHUD>(root).timeLeft = Label(root, "Time Left");
		TimeTrialHUD timeTrial = Panel<TimeTrialHUD>(root);
		timeTrial.currentLapTime = Label(timeTrial.gameObject, "Lap Time");
		timeTrial.bestLapTime = Label(timeTrial.gameObject, "Best Lap");
		TimeExtensionProgressHUD distance = Panel<TimeExtensionProgressHUD>(root);
		distance.distance = Label(distance.gameObject, "Distance");
		distance.bar = Child<UISlider>(distance.gameObject, "Distance Bar");
		Panel<CoinCountHUD>(root).count = Label(root, "Coins");
		Panel<SpeedHUD>(root).speed = Label(root, "Speed");
		AbilityHUD ability = Panel<AbilityHUD>(root);
		ability.icon = Child<UISprite>(ability.gameObject, "Icon");
		ability.activateParticles = Child<ParticleSystem>(ability.gameObject, "Burst");
		// These two panels get only the widget and toggle from Panel; none of their fields are
		// set.
		Panel<ClassicRaceHUD>(root);
		Panel<BoostScreen>(root);

		MessageHUD messages = Panel<MessageHUD>(root);
		messages.upperMessage = MessageSlot(messages.gameObject, "Upper");
		messages.lowerMessage = MessageSlot(messages.gameObject, "Lower");

		KingHUD king = Panel<KingHUD>(root);
		king.avatar = Child<UITexture>(king.gameObject, "Avatar").gameObject.AddComponent<SocialAvatar>();
		king.playerName = Label(king.gameObject, "Name");
		king.value = Label(king.gameObject, "Value");

		EventDetailsHUD details = Panel<EventDetailsHUD>(root);
		GameObject panel = details.gameObject;
		details.eventTypeLabel = Label(panel, "Type");
		details.trackNameLabel = Label(panel, "Track");
		// Description and star labels go under Info, apart from the hint texture and hint text,
		// which sit directly on the panel.
		details.nonTutInfo = new GameObject("Info");
		details.nonTutInfo.transform.parent = panel.transform;
		details.eventDescLabel = Label(details.nonTutInfo, "Description");
		details.oneStartLabel = Label(details.nonTutInfo, "One Star");
		details.twoStartLabel = Label(details.nonTutInfo, "Two Stars");
		details.threeStartLabel = Label(details.nonTutInfo, "Three Stars");
		details.tutorialTexture = Child<UITexture>(panel, "Hint");
		details.tutText = Child<UILabel>(panel, "Hint Text");
		details.powerupTut = Hint("TUT_POWERUPS");
		details.noAdsTut = Hint("TUT_NO_ADS");
		details.timeExtensionTut = Hint("TUT_TIME_EXTENSION");
		details.newPlanesL2Tut = Hint("TUT_NEW_PLANES_L2");
		details.newPLanesL3Tut = Hint("TUT_NEW_PLANES_L3");
		details.upgradePlaneTut = Hint("TUT_UPGRADE_PLANE");
		// The leagues after the first, whose planes the hints advertise; none of their planes here.
		details.leagueTwo = new League { id = "league2", title = "League 2" };
		details.leagueThree = new League { id = "league3", title = "League 3" };
		details.l2Planes = new Vehicle[0];
		details.l3Planes = new Vehicle[0];
		details.chanceOfShowingNoAdsTut = 0.25f;

		PlacementMarkerManager markers = Child<PlacementMarkerManager>(root, "Markers");
		markers.markerPrefab = Label(markers.gameObject, "Marker");
		markers.markerPrefab.gameObject.SetActive(false);
		Panel<RaceOverMenu>(root).result = Label(root, "Result");

		// Tap mode: the plane flies on auto-thrust and the player steers.
		DeviceControls controls = BuildDeviceControls();
		controls.constThrust = 1f;
		controls.transform.parent = root.transform;
		// The pause object is made with Child, not Panel, so it gets no UIWidget or TweenToggle of
		// its own; its button is a TweenToggle child.
		Child<TweenToggle>(Child<PauseHUD>(root, "Pause").gameObject, "Pause Button");

		root.SetActive(true);
		return hud;
	}

	// A HUD panel: a child with a widget to fade, its toggle and the panel script.
	static T Panel<T>(GameObject root) where T : Component
	{
		// The child is named after the type, so Panel<SpeedHUD> makes a child called "SpeedHUD".
		T panel = Child<T>(root, typeof(T).Name);
		panel.gameObject.AddComponent<UIWidget>();
		panel.gameObject.AddComponent<TweenToggle>();
		return panel;
	}

	public static T Child<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		// Parenting before AddComponent makes the new object inherit the inactive root, which is
		// what holds back the component's Awake while BuildHud runs.
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	static ControlLabel Label(GameObject parent, string name)
	{
		return Child<ControlLabel>(parent, name);
	}

	// A message slot: a widget the message fades, with its label; it shows only while a message runs.
	static MessageController MessageSlot(GameObject parent, string name)
	{
		MessageController slot = Child<UIWidget>(parent, name).gameObject.AddComponent<MessageController>();
		slot.label = Label(slot.gameObject, "Text");
		// Switched off by itself, the slot stays inactive when root is switched on at the end.
		slot.gameObject.SetActive(false);
		return slot;
	}

	// A message rises 40 px over a second and fades out by 1.5 s.
	static MessageController.MessageAnimationData Message(Color color)
	{
		MessageController.MessageAnimationData data = new MessageController.MessageAnimationData();
		data.position = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 40f));
		// Alpha stays 1 for the first second, then eases to 0 between 1 s and 1.5 s, reaching 0.5
		// at 1.25 s; the position is 20 at 0.5 s.
		data.alpha = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f), new Keyframe(1.5f, 0f));
		data.color = color;
		return data;
	}

	static TutorialTexture Hint(string key)
	{
		TutorialTexture hint = new TutorialTexture();
		hint.getTexture = new Texture2D(4, 4);
		hint.localisationKey = key;
		return hint;
	}
}
