/*
 * Shows the pause control once the race has loaded and hides it when the race ends. The pause
 * action is passed on to the race controller.
 */
using UnityEngine;

public class PauseHUD : MonoBehaviour {
    private TweenToggle toggle;

    private void Awake() {
        RaceController.OnRaceLoadComplete += OnRaceLoadComplete;
        RaceController.OnRaceEnd += OnRaceEnd;

        // The toggle is searched for in children here, not on this object.
        toggle = GetComponentInChildren<TweenToggle>();
    }

    private void OnDestroy() {
        RaceController.OnRaceLoadComplete -= OnRaceLoadComplete;
        RaceController.OnRaceEnd -= OnRaceEnd;
    }

    public void PauseRace() {
        RaceController.Instance.PauseRace();
    }

    private void OnRaceLoadComplete(RaceController raceController) {
        toggle.Show(false);
    }

    private void OnRaceEnd(RaceController raceController) {
        toggle.Hide(false);
    }
}
