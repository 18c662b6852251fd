using UnityEngine;

/// <summary>
/// Shows the lap times of a time trial: the lap under way and the best lap, which stays empty until
/// a lap has been timed.
/// </summary>
public class TimeTrialHUD : BaseHUD
{
	public ControlLabel currentLapTime;
	public ControlLabel bestLapTime;

	void Update()
	{
		RaceState state = RaceState.current;
		if (state == null)
			return;
		currentLapTime.text = AbstractEvent.FormatTime(state.currentLapTime);
		bestLapTime.text = state.bestLapTime < 0 ? string.Empty : AbstractEvent.FormatTime(state.bestLapTime);
	}
}
