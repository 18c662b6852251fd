/*
 * Shows the player's current lap out of the event's total. The total is read when the panel is
 * shown, and lap events update the current lap.
 */
using UnityEngine;

public class LapCountHUD : BaseHUD 
{
	public ControlLabel lapCurrent;
	public ControlLabel lapCount;

    private TweenToggle toggle;
    private int maxLaps = 1;
    private int currentLap = 1;

    private void OnEnable() 
    {
		Racer.OnLapComplete += OnLapComplete;
		RaceController.OnRaceEnd += OnRaceEnd;
	}

    private void OnDisable() 
    {
		Racer.OnLapComplete -= OnLapComplete;
        RaceController.OnRaceEnd -= OnRaceEnd;
    }

    public override void Show() 
    {
        toggle = GetComponent<TweenToggle>();
        if (null == toggle)
            Debug.LogError("Null Toggle");
        toggle.Show(false);

        // reset laps count
        maxLaps = RaceController.Instance.currentEvent.LapCount;
        lapCurrent.text = "1";
        lapCount.text = maxLaps.ToString(); 
    }

    public override void Hide() 
    {
        toggle = GetComponent<TweenToggle>();
        if (null == toggle)
            Debug.LogError("Null Toggle");
        toggle.Hide(false);
    }

	private void OnLapComplete(Racer racer, int nextLap)
	{
		currentLap = nextLap;
		// Capped at the total. On a 3-lap race, a nextLap of 4 after the finish still displays 3.
		if (currentLap > maxLaps) 
        {
            currentLap = maxLaps;
        }

		// Lap events from every racer update the field, but only the player's redraw the label.
		if (racer.isPlayer) 
        {
			UpdateLabel();
        }
    }

    private void UpdateLabel() 
    {
        // A lap of zero or less shows an empty label instead of a number.
        if (currentLap > 0) 
        {
            lapCurrent.text = currentLap.ToString();
        }
        else 
        {
            lapCurrent.text = string.Empty;
        }
    }

    private void OnRaceEnd(RaceController raceController) 
    {
        Hide();
    }
}
