using UnityEngine;

/// <summary>
/// Shows the player's speed; appears for every event type.
/// </summary>
public class SpeedHUD : BaseHUD
{
}
