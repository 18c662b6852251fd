using UnityEngine;

/// <summary>
/// The event-over menu of the global UI root, which outlives scene loads.
/// </summary>
public class EventOverUIController : MonoBehaviour
{
	/// <summary>
	/// The list of the event's leaderboard.
	/// </summary>
	public UILeaderboardController leaderboard;

	/// <summary>
	/// The list shows the leaderboard of the result stored before the menu opened.
	/// </summary>
	void OnMenuOpen()
	{
		leaderboard.Clear();
		StartCoroutine(leaderboard.Show(PlayState.current.eventResult));
	}

	/// <summary>
	/// Continue: the menu closes and the title scene loads, on the map of the league just played.
	/// </summary>
	public void OnClick_Continue()
	{
		GlobalUI.Back(true);
		Application.LoadLevel(TitleUI.SceneName);
	}
}
