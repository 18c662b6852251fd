using UnityEngine;

/// <summary>
/// Race HUD panel with the racers' progress round the track: the bar fills with the player's
/// progress through the event, from 0 at the start to 1 at the finish.
/// </summary>
public class RaceProgressHUD : BaseHUD
{
	public UISlider bar;

	void Update()
	{
		RaceController rc = RaceController.Instance;
		if (rc == null || rc.Player == null || rc.currentEvent == null || rc.state != RaceControllerState.Racing)
			return;
		bar.value = rc.currentEvent.GetRaceProgress(rc.Player);
	}
}
