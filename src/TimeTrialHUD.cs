using UnityEngine;

/// <summary>
/// Shows the lap times of a time trial.
/// </summary>
public class TimeTrialHUD : BaseHUD
{
}
