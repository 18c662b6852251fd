using UnityEngine;

/// <summary>
/// Shows the coins collected, in every event type.
/// </summary>
public class CoinCountHUD : BaseHUD {
}
