/*
 * Owns the in-race HUD. It finds every HUD element under this object once in Awake, then turns the
 * right set on when the race starts, depending on the event type. It subscribes to race, lap,
 * time-gate, options and controller events, and each of these subscriptions is removed in
 * OnDestroy. It also shows short animated messages through MessageHUD. It also manages the
 * on-screen rotation arrows, which appear only in tap mode with no controller connected and fade
 * out after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HUDController : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so the most recently awakened controller is the one other code reaches.
    /// </summary>
    public static HUDController Instance { get; set; }

    public Camera uiCamera;

    private RaceOverMenu raceOverMenu;

    public TweenToggle postRaceMenu;

    public GameObject rotationArrows;
    public UISprite[] rotationArrowsSolid;

    public MessageController.MessageAnimationData finalLapAnimationData;
    public MessageController.MessageAnimationData timeGateUIAnimationData;

    private DeviceControls deviceControls;
    private ControlGroup controlGroup;
    private DefaultControls defaultControls;
    private SpeedHUD speedHUD;
    private CountdownHUD countdownHUD;
    private CoinCountHUD coinCountHUD;
    private LapCountHUD lapCountHUD;
    private RacePositionHUD positionHUD;
    private RaceProgressHUD progressHUD;
    private TimeExtensionHUD timeExtensionHUD;
    private TimeTrialHUD timeTrialHUD;
    private MessageHUD messageHUD;
    private EventDetailsHUD eventDetailsHUD;
    private TimeExtensionProgressHUD timeExtensionProgressHUD;
    private KingHUD kingHUD;
    private ClassicRaceHUD classicRaceHUD;
    private BoostScreen boostScreen;
    /// <summary>
    /// Every BaseHUD under this object, gathered by a deep search. HideHUDElements hides all of
    /// them at once.
    /// </summary>
    private List<BaseHUD> hudElements;

	[HideInInspector]
    public AbilityHUD abilityHUD;

    private PlacementMarkerManager placementMarkerManager;

    private ClassicRaceEvent classicRaceEvent;
    private TimeTrialEvent timeTrialEvent;
    private TimeExtensionEvent timeExtensionEvent;

    private void Awake() {
		// Registered before the child lookups; OnDestroy removes it along with the other handlers.
		Racer.OnLapComplete += OnLapComplete;

        Instance = this;

        controlGroup = GetComponent<ControlGroup>();

        // Get references to various HUD elements.
        countdownHUD = this.FindComponentInChildren<CountdownHUD>(AMExtensions.SearchMode.Deep);
        lapCountHUD = this.FindComponentInChildren<LapCountHUD>(AMExtensions.SearchMode.Deep);
        positionHUD = this.FindComponentInChildren<RacePositionHUD>(AMExtensions.SearchMode.Deep);
        raceOverMenu = this.FindComponentInChildren<RaceOverMenu>(AMExtensions.SearchMode.Deep);

        progressHUD = this.FindComponentInChildren<RaceProgressHUD>(AMExtensions.SearchMode.Deep);
        timeExtensionHUD = this.FindComponentInChildren<TimeExtensionHUD>(AMExtensions.SearchMode.Deep);
        timeTrialHUD = this.FindComponentInChildren<TimeTrialHUD>(AMExtensions.SearchMode.Deep);
        coinCountHUD = this.FindComponentInChildren<CoinCountHUD>(AMExtensions.SearchMode.Deep);
        abilityHUD = this.FindComponentInChildren<AbilityHUD>(AMExtensions.SearchMode.Deep);
        speedHUD = this.FindComponentInChildren<SpeedHUD>(AMExtensions.SearchMode.Deep);
        messageHUD = this.FindComponentInChildren<MessageHUD>(AMExtensions.SearchMode.Deep);
        deviceControls = this.FindComponentInChildren<DeviceControls>(AMExtensions.SearchMode.Deep);
        eventDetailsHUD = this.FindComponentInChildren<EventDetailsHUD>(AMExtensions.SearchMode.Deep);

        placementMarkerManager = this.FindComponentInChildren<PlacementMarkerManager>(AMExtensions.SearchMode.Deep);
        timeExtensionProgressHUD = this.FindComponentInChildren<TimeExtensionProgressHUD>(AMExtensions.SearchMode.Deep);
        kingHUD = this.FindComponentInChildren<KingHUD>(AMExtensions.SearchMode.Deep);
        classicRaceHUD = this.FindComponentInChildren<ClassicRaceHUD>(AMExtensions.SearchMode.Deep);
        boostScreen = this.FindComponentInChildren<BoostScreen>(AMExtensions.SearchMode.Deep);

        // Collected after the individual lookups, so elements held in the fields above are also in
        // this list when they derive from BaseHUD.
        hudElements = this.FindComponents<BaseHUD>(AMExtensions.SearchMode.Deep);
        
        RaceController.OnRaceStart += OnRaceStart;
        RaceController.OnRaceEnd += OnRaceEnd;
        OptionsManager.OnControlModeChange += OnChangeControlMode;
        ControlManager.OnControllerDetached += OnControllerDetached;
        ControlManager.OnActiveDeviceChanged += OnActiveDeviceChanged;
        TimeGate.OnGatePassed += OnTimeGatePassed;

        // The countdown element is shown as soon as the HUD wakes, before Start and before any
        // race event.
        countdownHUD.Show();
    }

    private void Start() {
        // Runs in Start rather than Awake, so child components have finished their own Awake
        // before the event panel is shown.
        eventDetailsHUD.Show();
    }

    /// <summary>
    /// The callback is handed to the boost screen to run when it closes. The event panel is hidden
    /// so the two do not show at once.
    /// </summary>
    public void ShowBoostScreen(System.Action<bool> callback)
    {
        boostScreen.Show();
        boostScreen.SetupCloseAction(callback);
        eventDetailsHUD.Hide();
    }

    public void HideBoostScreen()
    {
        boostScreen.Hide();
    }

    private void OnLapComplete(Racer racer, int nextLap)
    {
		// Only the player's racer triggers the message, when its current lap equals the event's
		// lap count. For example, on a 3-lap event "FINAL LAP" appears once the player's current
		// lap is 3.
		if (racer.isPlayer && racer.CurrentLap == RaceController.Instance.currentEvent.LapCount)
        {
            messageHUD.upperMessage.DisplayMessage("FINAL LAP", 50, finalLapAnimationData);
        }
    }

    private void OnDestroy() {
        RaceController.OnRaceStart -= OnRaceStart;
        RaceController.OnRaceEnd -= OnRaceEnd;
        OptionsManager.OnControlModeChange -= OnChangeControlMode;
        ControlManager.OnControllerDetached -= OnControllerDetached;
        ControlManager.OnActiveDeviceChanged -= OnActiveDeviceChanged;
        TimeGate.OnGatePassed -= OnTimeGatePassed;
		Racer.OnLapComplete -= OnLapComplete;
	}

    private void OnPressBack() {
        RaceController.Instance.PauseRace();
    }

    private void OnPressAction2() {
        RaceController.Instance.PauseRace();
    }

    /// <summary>
    /// Focuses the control group and turns device input on before showing the HUDs. kingHUD, coins,
    /// speed and messages are shown for every event type; the switch adds the type-specific ones.
    /// </summary>
    private void OnRaceStart(RaceController raceController) {
        controlGroup.Focus();

        AbstractEvent activeEvent = raceController.currentEvent;
        EnablePlayerInput(true);
        kingHUD.Show();

        switch (activeEvent.EventType) {
            case RaceEventType.ClassicRace:
                // The typed event is cached per type. The cached time-extension event is what lets
                // OnTimeGatePassed show gate messages.
                classicRaceEvent = (ClassicRaceEvent)activeEvent;
                lapCountHUD.Show();
                positionHUD.Show();
                progressHUD.Show();
                abilityHUD.Show();
                classicRaceHUD.Show();
                break;
            case RaceEventType.TimeExtension:
                timeExtensionEvent = (TimeExtensionEvent)activeEvent;
                timeExtensionHUD.Show();
                timeExtensionProgressHUD.Show();
                abilityHUD.Show();
                break;
            case RaceEventType.TimeTrial:
                timeTrialEvent = (TimeTrialEvent)activeEvent;
                lapCountHUD.Show();
                timeTrialHUD.Show();
                abilityHUD.Show();
                break;
        }
        coinCountHUD.Show();
        speedHUD.Show();
        messageHUD.Show();
    }

    private void EnablePlayerInput(bool value) {
        // Player input is toggled by activating or deactivating the whole device-controls object.
        deviceControls.gameObject.SetActive(value);
    }

    private void OnRaceEnd(RaceController raceController) {
        // Ending the race only disables input; the HUD elements stay as they are here.
        EnablePlayerInput(false);
    }

    private void OnChangeControlMode(ControlMode mode) {
        RefreshControls();
    }

    public IEnumerator Countdown(int seconds) {
        // The seconds argument is not passed on. The timing comes from the countdown HUD's own
        // coroutine, which this one waits on.
        yield return StartCoroutine(countdownHUD.StartCountdown());
    }

    public void RegisterRacer(Racer racer) {
        placementMarkerManager.AttachMarker(racer);
    }

    private void OnTimeGatePassed(bool gatePassed) {
        // Messages appear only for passed gates and only after a time-extension race has started.
        // With timePerGate 5 the text reads "+5 Seconds".
        if (gatePassed && timeExtensionEvent != null) {
            messageHUD.upperMessage.DisplayMessage("+" + timeExtensionEvent.timePerGate + " Seconds", 30, timeGateUIAnimationData);
        }
    }

    private void OnActiveDeviceChanged(ControlMode mode) {
        RefreshControls();
    }

    private void OnControllerDetached() {
        RefreshControls();
    }

    public void HideControls() {
        rotationArrows.SetActive(false);
    }

    public void HideHUDElements() {
        // Calls Hide on every BaseHUD gathered in Awake, whatever event type is running.
        foreach (BaseHUD hud in hudElements) {
            hud.Hide();
        }
    }

    public void RefreshControls() {
        ControlMode mode = OptionsManager.GetControlMode();
        // Arrows appear only in tap mode with no controller connected. Every other combination
        // hides them, and no fade starts.
        bool showArrows = !ControlManager.controllerConnected && mode == ControlMode.Tap;
        rotationArrows.SetActive(showArrows);

        if (showArrows) {
            // The fade is started by name because Unity can stop a coroutine by name only when it
            // was started by name. This way each refresh restarts the 10-second hold.
            StopCoroutine("FadeOutInputArrows");
            StartCoroutine("FadeOutInputArrows");
        }
    }

    private IEnumerator FadeOutInputArrows() {
        const float DETENTION = 10f;
        const float FADE_DURATION = 5f;
        // Both solid arrows are reset to fully opaque white first, so a restarted fade begins from
        // full visibility.
        rotationArrowsSolid[0].enabled = true;
        rotationArrowsSolid[1].enabled = true;
        rotationArrowsSolid[0].color = Color.white;
        rotationArrowsSolid[1].color = Color.white;
        yield return new WaitForSeconds(DETENTION);

        float start = Time.time;
        float end = start + FADE_DURATION;
        // The loop ends early if the arrows object is deactivated, for example by HideControls.
        // The solid sprites are still disabled after the loop.
        while (rotationArrows.activeInHierarchy && Time.time < end) {
            // Alpha comes from the time left measured against FADE_DURATION, so it falls from full
            // to nothing over the 5 seconds.
            float progress = (end - Time.time).PercentageOf(FADE_DURATION);
            Color c = Color.white.WithAlpha(progress);
            rotationArrowsSolid[0].color = c;
            rotationArrowsSolid[1].color = c;
            yield return null;
        }
        rotationArrowsSolid[0].enabled = false;
        rotationArrowsSolid[1].enabled = false;
    }
}
