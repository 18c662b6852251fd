using UnityEngine;

/// <summary>
/// Shows the time left in a time extension event, in seconds with tenths.
/// </summary>
public class TimeExtensionHUD : BaseHUD
{
	public ControlLabel timeLeft;

	void Update()
	{
		if (RaceState.current != null)
			timeLeft.text = RaceState.current.timeLeft.ToString("0.0");
	}
}
