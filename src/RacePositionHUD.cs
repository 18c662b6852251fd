using UnityEngine;

/// <summary>
/// Race HUD panel with the player's position in the race.
/// </summary>
public class RacePositionHUD : BaseHUD
{
}
