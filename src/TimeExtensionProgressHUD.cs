using UnityEngine;

/// <summary>
/// Shows how far the player has got in a time extension event.
/// </summary>
public class TimeExtensionProgressHUD : BaseHUD
{
}
