using UnityEngine;

/// <summary>
/// HUD panel shown for classic races only.
/// </summary>
public class ClassicRaceHUD : BaseHUD {
}
