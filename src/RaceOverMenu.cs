using UnityEngine;

/// <summary>
/// The menu of the race HUD shown when the race is over, with the player's result.
/// </summary>
public class RaceOverMenu : MonoBehaviour
{
	public ControlLabel result;

	void Awake()
	{
		RaceController.OnRaceEnd += OnRaceEnd;
	}

	void OnDestroy()
	{
		RaceController.OnRaceEnd -= OnRaceEnd;
	}

	private void OnRaceEnd(RaceController raceController)
	{
		if (raceController.currentResult != null)
			result.text = raceController.currentResult.resultString;
		GetComponent<TweenToggle>().Show(false);
	}
}
