using UnityEngine;

/// <summary>
/// Race HUD panel with the player's position in the race, out of the number of racers.
/// </summary>
public class RacePositionHUD : BaseHUD
{
	public ControlLabel position;
	public ControlLabel racerCount;

	void Update()
	{
		RaceController rc = RaceController.Instance;
		if (rc == null || rc.Player == null)
			return;
		position.text = rc.Player.PositionInRace.ToString();
		racerCount.text = rc.racers.Count.ToString();
	}
}
