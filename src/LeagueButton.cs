using UnityEngine;

/// <summary>
/// A button of the league list, bound to one league.
/// </summary>
public class LeagueButton : MonoBehaviour {
	public League league;
	public ControlLabel title;
	/// <summary>
	/// Shown while the league is locked.
	/// </summary>
	public GameObject lockIcon;

	private LeagueList list;

	void Awake() {
		list = NGUITools.FindInParents<LeagueList>(gameObject);
	}

	/// <summary>
	/// Focuses this button in its LeagueList.
	/// </summary>
	public void Focus() {
		list.Select(this);
	}

	/// <summary>
	/// A press focuses the button; pressing the focused one confirms it.
	/// </summary>
	void OnClick() {
		Focus();
	}

	public void Refresh() {
		title.text = ServiceManager.Localise(league.title);
		lockIcon.SetActive(!ProfileManager.isLeagueUnlocked(league));
	}
}
