using UnityEngine;

/// <summary>
/// Shows the player's speed; appears for every event type.
/// </summary>
public class SpeedHUD : BaseHUD
{
	public ControlLabel speed;

	void Update()
	{
		Racer player = RaceController.Instance != null ? RaceController.Instance.Player : null;
		if (player != null)
			speed.text = Mathf.RoundToInt(player.CurrentSpeed).ToString();
	}
}
