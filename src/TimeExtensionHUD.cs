using UnityEngine;

/// <summary>
/// Shows the time left in a time extension event.
/// </summary>
public class TimeExtensionHUD : BaseHUD
{
}
