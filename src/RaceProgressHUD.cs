using UnityEngine;

/// <summary>
/// Race HUD panel with the racers' progress round the track.
/// </summary>
public class RaceProgressHUD : BaseHUD
{
}
