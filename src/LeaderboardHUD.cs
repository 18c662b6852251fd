using UnityEngine;

/// <summary>
/// UI Display Leaderboard type of data 
/// </summary>
public class LeaderboardHUD : BaseHUD {
}
