using UnityEngine;

/// <summary>
/// The league selection menu. Its LeagueList reports each change of league and the confirming
/// press.
/// </summary>
public class LeagueSelectUIController : MonoBehaviour {
	public LeagueList list;
	public StarCount starCount;

	/// <summary>
	/// The focused league becomes the active one, and the list and stars show it.
	/// </summary>
	public void OnChange(League league) {
		PlayState.current.SetActiveLeague(league);
		list.Refresh();
		starCount.Refresh();
	}

	/// <summary>
	/// An unlocked league is saved as current and its map opens; a locked one is refused.
	/// </summary>
	public void Select() {
		League league = list.selected.league;

		if (!ProfileManager.isLeagueUnlocked(league)) {
			AudioManager.Instance.PlaySoundGroup(AudioManager.SoundGroup.ui_deny);
			return;
		}

		ProfileManager.SetCurrentLeague(league);
		TitleUI.LeagueMap();
	}
}
