using UnityEngine;

/// <summary>
/// Shows how far the player has got in a time extension event: the distance flown, and a bar that
/// fills toward the three-star distance.
/// </summary>
public class TimeExtensionProgressHUD : BaseHUD
{
	public ControlLabel distance;
	public UISlider bar;

	void Update()
	{
		RaceController rc = RaceController.Instance;
		TimeExtensionEvent timeExtensionEvent = rc != null ? rc.currentEvent as TimeExtensionEvent : null;
		if (timeExtensionEvent == null || rc.Player == null)
			return;
		float flown = rc.Player.DistanceTravelled;
		distance.text = Utility.FormatDistanceString(flown);
		bar.value = flown / timeExtensionEvent.distanceThreeStar;
	}
}
