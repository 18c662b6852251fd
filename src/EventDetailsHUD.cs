/*
 * Fills the pre-race event panel with the active event's type, description, star targets and track
 * name, and picks at most one tutorial image to show in place of the normal info block. OnEnable
 * fills the labels and then calls DisplayTut; race state changes then show the panel at PreStart
 * and hide it at Countdown. DisplayTut keeps per-device counters in PlayerPrefs so the event-type
 * tutorials stop after a set number of races. When no earlier tutorial applies, the no-ads
 * tutorial may still appear on a random roll.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class EventDetailsHUD : BaseHUD {
	/// <summary>
	/// Looked up again from this GameObject on every Show and Hide rather than kept from an earlier
	/// call.
	/// </summary>
	private TweenToggle toggle;
	public ControlLabel eventTypeLabel;
	public ControlLabel eventDescLabel;
	public ControlLabel oneStartLabel;
	public ControlLabel twoStartLabel;
	public ControlLabel threeStartLabel;
	public ControlLabel trackNameLabel;
	public UITexture tutorialTexture;
	public GameObject nonTutInfo;
	public UILabel tutText;
	public TutorialTexture powerupTut;
	public TutorialTexture noAdsTut;
	public TutorialTexture timeExtensionTut;
	public TutorialTexture newPlanesL2Tut;
	public TutorialTexture newPLanesL3Tut;
	public TutorialTexture upgradePlaneTut;

	private enum tutTypes {
		ads,
		powerups,
		timeExtension,
	}
	 
	public League leagueTwo;
	public Vehicle[] l2Planes;
	public League leagueThree;
	public Vehicle[] l3Planes;
	/// <summary>
	/// Compared against a uniform roll in the range 0 to 1, so 0.25 shows the no-ads tutorial on
	/// about a quarter of the opens that reach that last fallback.
	/// </summary>
	public float chanceOfShowingNoAdsTut;
		

	private void OnEnable() {
		// Subscribed before the null-event check, so the panel still shows and hides on race state
		// changes even when its labels were not filled.
		RaceController.OnRaceStateChanged += OnRaceStateChanged;
        AbstractEvent activeEvent = RaceController.Instance.currentEvent;
        if (null == activeEvent)
            return;

		// three star conditions
		switch (activeEvent.EventType) {
		case RaceEventType.ClassicRace:
			eventDescLabel.text = LanguageKeys.EventDescClassic;
			oneStartLabel.text = LanguageKeys.EventOneStarClassic;
			twoStartLabel.text = LanguageKeys.EventTwoStarClassic;
			threeStartLabel.text = LanguageKeys.EventThreeStarClassic;
			break;
		case RaceEventType.TimeExtension:
			TimeExtensionEvent timeExtensionEvent = activeEvent.GetAsType<TimeExtensionEvent>();
			eventDescLabel.text = LanguageKeys.EventDescTimeExtension;
			// Time-extension stars are distance targets, so each star label shows a formatted
			// distance rather than a time.
			oneStartLabel.text = Utility.FormatDistanceString(timeExtensionEvent.distanceOneStar);
			twoStartLabel.text = Utility.FormatDistanceString(timeExtensionEvent.distanceTwoStar);
			threeStartLabel.text = Utility.FormatDistanceString(timeExtensionEvent.distanceThreeStar);
			break;
		case RaceEventType.TimeTrial:
			TimeTrialEvent timeTrialEvent = activeEvent.GetAsType<TimeTrialEvent>();
			eventDescLabel.text = LanguageKeys.EventDescTimeTrial;
			// The format string takes minutes, two-digit seconds and two-digit hundredths,
			// followed by an "s" suffix.
			oneStartLabel.text = Utility.FormatTimeString(timeTrialEvent.timeOneStar, "{0}:{1:00}.{2:00}s");
			twoStartLabel.text = Utility.FormatTimeString(timeTrialEvent.timeTwoStar, "{0}:{1:00}.{2:00}s");
			threeStartLabel.text = Utility.FormatTimeString(timeTrialEvent.timeThreeStar, "{0}:{1:00}.{2:00}s");
			break;
		}
        // Type, description and track name come from the controller's current event whatever its
        // type, so these lines run for every event type, including those the switch skips.
        eventTypeLabel.text = LanguageKeys.Get(RaceController.Instance.currentEvent.eventType);
		eventDescLabel.text = LanguageKeys.GetEventDescription(RaceController.Instance.currentEvent.eventType); 
		trackNameLabel.text = RaceController.Instance.currentEvent.track.name;

		// Runs after the labels are set because it may hide the whole non-tutorial info block.
		DisplayTut (activeEvent.EventType);
	}

	private void OnDisable() {
		RaceController.OnRaceStateChanged -= OnRaceStateChanged;
	}

	private void OnRaceStateChanged(RaceController raceController, RaceControllerState currentState) 
	{
		// Other states leave the panel as it is.
		if (currentState == RaceControllerState.PreStart) {
			Show();
		} else if (currentState == RaceControllerState.Countdown) {
			Hide();
		}
    }

	public override void Show() {
		toggle = GetComponent<TweenToggle>();
		if (null == toggle)
			Debug.LogError("Null Toggle");
		toggle.Show(false);
	}

	public override void Hide() {
		toggle = GetComponent<TweenToggle>();
		if (null == toggle)
			Debug.LogError("Null Toggle");
		toggle.Hide(false);
	}
		
	public void GetBoostWithVideo ()
	{
		// Passing true asks for the start powerup through the video path; GetBoostWithCoins passes
		// false.
		RaceController.Instance.GetStartPowerup (true);
	}

	public void GetBoostWithCoins ()
	{
		RaceController.Instance.GetStartPowerup (false);
	}

	private void OnRaceEnd(RaceController raceController) 
	{
		Hide();
	}
	
	private void DisplayTut (RaceEventType raceType)
	{
		// Checks run in a fixed priority: the event-type tutorial first, then league three, then
		// league two, then the no-upgrades tutorial, then the random no-ads one. Each later check
		// is skipped once this flag is set.
		bool tutTypeDetermined = false;
		string powerUpTutPrefKey = "shownPUtut";
		string timeExtTutPrefKey = "shownTEtut";
		TutorialTexture appliedTexture = null;

		switch (raceType) {
		case RaceEventType.ClassicRace:
			int powerupcount = PlayerPrefs.GetInt (powerUpTutPrefKey, 0);
			// The counter stops rising at 13. Reads of 0, 3, 6, 9 and 12 show the tutorial, so it
			// appears on 5 of the first 13 classic races and never again once 13 is stored.
			if (powerupcount <= 12)
				PlayerPrefs.SetInt (powerUpTutPrefKey, powerupcount + 1);
			if (powerupcount % 3 == 0 && powerupcount <= 12) {
				tutTypeDetermined = true;
				nonTutInfo.SetActive (false);
				tutorialTexture.gameObject.SetActive (true);
				appliedTexture = powerupTut;
			}
			break;

		case RaceEventType.TimeExtension:
			int timeExtCount = PlayerPrefs.GetInt (timeExtTutPrefKey, 0);
			// Reads of 0, 1 and 2 show the tutorial and store 1, 2 and 3, so it appears on the
			// first three time-extension races only.
			if (timeExtCount <= 2) {
				timeExtCount++;
				PlayerPrefs.SetInt (timeExtTutPrefKey, timeExtCount);
				tutTypeDetermined = true;
				nonTutInfo.SetActive (false);
				tutorialTexture.gameObject.SetActive (true);
				appliedTexture = timeExtensionTut;
			}
			break;
		}

		// A league's new-planes tutorial appears only when that league is unlocked and none of its
		// listed planes is unlocked. League three is checked before league two.
		if (ProfileManager.isLeagueUnlocked (leagueThree) && !tutTypeDetermined) {
			bool openedPlane = false;
			for (int i = 0; i < l3Planes.Length; i++) {
				if (ProfileManager.isVehicleUnlocked (l3Planes [i])) {
					openedPlane = true;
				}
			}

			if (!openedPlane) {
				nonTutInfo.SetActive (false);
				tutorialTexture.gameObject.SetActive (true);				
				appliedTexture = newPLanesL3Tut;
				tutTypeDetermined = true;
			}
		}

		if (ProfileManager.isLeagueUnlocked (leagueTwo) && !tutTypeDetermined) {
			bool openedPlane = false;
			for (int i = 0; i < l2Planes.Length; i++) {
				if (ProfileManager.isVehicleUnlocked (l2Planes [i])) {
					openedPlane = true;
				}
			}

			if (!openedPlane) {
				nonTutInfo.SetActive (false);
				tutorialTexture.gameObject.SetActive (true);				
				appliedTexture = newPlanesL2Tut;
				tutTypeDetermined = true;
			}
		}

		// Shown only when none of the four stat upgrades is unlocked for the vehicle currently in
		// play.
		if (!ProfileManager.isUpgradeUnlocked (PlayState.current.activeVehicle, StatType.Acceleration) && !ProfileManager.isUpgradeUnlocked (PlayState.current.activeVehicle, StatType.Speed) && !ProfileManager.isUpgradeUnlocked (PlayState.current.activeVehicle, StatType.Special) && !ProfileManager.isUpgradeUnlocked (PlayState.current.activeVehicle, StatType.Handling) && !tutTypeDetermined) {
			tutTypeDetermined = true;
			nonTutInfo.SetActive (false);
			tutorialTexture.gameObject.SetActive (true);
			appliedTexture = upgradePlaneTut;
		}


		if (!tutTypeDetermined) {
			float randomOutcome = UnityEngine.Random.Range (0.0f, 1.0f);
			// Players flagged by SpentCashDontShowAds never reach this tutorial, whatever the
			// roll.
			if (!ProfileManager.SpentCashDontShowAds && randomOutcome <= chanceOfShowingNoAdsTut) {
					nonTutInfo.SetActive (false);
					tutorialTexture.gameObject.SetActive (true);
					appliedTexture = noAdsTut;
					tutTypeDetermined = true;
			}
		}

		// The image and the localised caption both come from the one TutorialTexture chosen above.
		// If none was chosen, the normal info block is restored and the caption and image are
		// hidden.
		if (tutTypeDetermined) {
			tutorialTexture.gameObject.SetActive (true);
			tutorialTexture.mainTexture = appliedTexture.getTexture;
			tutText.gameObject.SetActive (true);
			tutText.text = Localization.Get (appliedTexture.localisationKey);
			nonTutInfo.SetActive (false);
		}
		else 
		{
			tutText.gameObject.SetActive (false);
			nonTutInfo.SetActive (true);
			tutorialTexture.gameObject.SetActive (false);
		}
	}
}
