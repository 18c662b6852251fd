/*
 * Singleton leaderboard panel that lists the active event's leaderboard rows in a vertical
 * scrolling grid. Awake registers the instance, builds a one-column grid child and hides the
 * panel. Show, run as a coroutine, fills rows from a pool or the prefab, lays them out and fades
 * the panel in. Clear returns the shown rows to the pool for later reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(UIPanel), typeof(TweenAlpha))]
public class UILeaderboardController : MonoBehaviour
{
	public static UILeaderboardController Instance{get;private set;}
	
	public UIPanel panel{get;private set;}
	public UIGrid grid{get;private set;}
	public UILeaderboardEntry leaderboardEntryPrefab;

	private List<UILeaderboardEntry> existingEntries;
	private List<UILeaderboardEntry> entryPool = new List<UILeaderboardEntry>();
	private TweenAlpha tweenAlpha;

	public bool isSupported{
		get{
			// False when no LeaderboardController instance exists.
			return LeaderboardController.Instance != null
				? LeaderboardController.Instance.isSupported
				: false;
		}
	}

	public void Awake(){
		Instance = this;

		panel = GetComponent<UIPanel>();

		tweenAlpha = GetComponent<TweenAlpha>();

		SetupGrid();

		panel.enabled = false;
	}

	/// <summary>
	/// One entry per line with 800 by 105 unit cells, laid out from the top.
	/// </summary>
	void SetupGrid(){
		grid = NGUITools.AddChild<UIGrid>(gameObject);
		grid.arrangement = UIGrid.Arrangement.Vertical;
		grid.sorting = UIGrid.Sorting.Custom;
		grid.pivot = UIWidget.Pivot.Top;
		grid.maxPerLine = 1;
		grid.cellWidth = 800;
		grid.cellHeight = 105;
	}

	public void Clear(){
		if(existingEntries == null){
			return;
		}

		foreach(var entry in existingEntries){
			entryPool.Add(entry);
			entry.gameObject.SetActive(false);
			// Moving pooled rows out from under the grid keeps them out of its layout.
			entry.transform.parent = grid.transform.parent;
		}

		existingEntries = new List<UILeaderboardEntry>();
	}

	/// <summary>
	/// Rows are added to any already shown, so callers call Clear first to replace the list. With
	/// no leaderboard for the active league and event, the coroutine ends and the panel stays
	/// disabled.
	/// </summary>
	public IEnumerator Show(EventResult result){
		var leaderboard = LeaderboardController.Instance.GetLeaderboard(
			PlayState.current.activeLeague,
			PlayState.current.activeEvent
			);

		if(leaderboard == null){
			yield break;
		}

		if(existingEntries == null){
			existingEntries = new List<UILeaderboardEntry>();
		}

		foreach(var entry in leaderboard.entries){
			UILeaderboardEntry row = null;

			// Reuses the oldest pooled row before creating a new one from the prefab.
			if(entryPool.Count > 0){
				row = entryPool[0];
				entryPool.Remove(row);

				row.gameObject.SetActive(true);
				row.transform.parent = grid.transform;
			}

			if(row == null){
				var entryInstance = NGUITools.AddChild(grid.gameObject, leaderboardEntryPrefab.gameObject);
				row = entryInstance.GetComponent<UILeaderboardEntry>();
			}

			row.name = entry.Value.rank.ToString();

			var playerData = GameSocialController.Instance.GetPlayerData(entry.Value.playerId);

			// Players without social data are shown under the localised generic player label.
			string playerName = playerData == null
				? ServiceManager.Localise(LanguageKeys.Player, null)
				: playerData.displayName;

			row.SetData(
				entry.Value.playerId,
				playerName,
				entry.Value.rank,
				entry.Value.value
				);

			existingEntries.Add(row);
		}

		grid.Reposition();

		var scrollView = panel.GetComponent<UIScrollView>();

		// scroll a lot
		scrollView.Scroll(-1000);

		NGUITools.UpdateWidgetCollider(panel.gameObject);

		panel.enabled = true;

		tweenAlpha.ResetToBeginning();
		tweenAlpha.PlayForward();

		// Holding the coroutine for the fade length lets callers wait until the panel is fully
		// visible.
		yield return new WaitForSeconds(tweenAlpha.duration);
	}
}
