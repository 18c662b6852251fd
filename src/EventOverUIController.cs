using System.Collections;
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
		StartCoroutine(ShowLeaderboard(PlayState.current.eventResult));
	}

	/// <summary>
	/// The score just submitted comes back with the event's sync, so the list waits for it.
	/// </summary>
	IEnumerator ShowLeaderboard(EventResult result)
	{
		while (LeaderboardController.Instance.isSyncingEvent(result.league, result.leagueEvent))
		{
			yield return null;
		}
		StartCoroutine(leaderboard.Show(result));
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
