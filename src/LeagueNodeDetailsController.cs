using UnityEngine;

/// <summary>
/// The details panel of the league map. A node's behaviour fills it through SetDetails. Keys are
/// localised here; SetTranslatedDescription takes text that is already localised.
/// </summary>
public class LeagueNodeDetailsController : MonoBehaviour {
	public ControlLabel title;
	public ControlLabel subtitle;
	public UISprite icon;
	public ControlLabel actionText;
	/// <summary>
	/// Hidden while the action is not available; the action text stays.
	/// </summary>
	public GameObject actionButton;
	public ControlLabel description;

	/// <summary>
	/// A node shows one of: a star cost, the cost paid, or an event's stars.
	/// </summary>
	public LeagueStarCost starCost;
	public GameObject starPaid;
	public LeagueNodeStars stars;

	/// <summary>
	/// An unplayed event shows its summary; a played one its online and local bests.
	/// </summary>
	public ControlLabel summary;
	public ControlLabel onlineLeaderboard;
	public ControlLabel localLeaderboard;

	public void SetTitle(string titleKey) {
		title.text = ServiceManager.Localise(titleKey);
		subtitle.gameObject.SetActive(false);
	}

	public void SetTitle(string titleKey, string subtitleKey) {
		title.text = ServiceManager.Localise(titleKey);
		subtitle.text = ServiceManager.Localise(subtitleKey);
		subtitle.gameObject.SetActive(true);
	}

	public void SetIcon(string sprite, int width, int height) {
		icon.spriteName = sprite;
		icon.width = width;
		icon.height = height;
	}

	public void SetActionText(string key, bool enabled = true) {
		actionText.text = ServiceManager.Localise(key);
		actionButton.SetActive(enabled);
	}

	public void SetTranslatedDescription(string text) {
		description.text = text;
	}

	public void SetStarCost(int cost) {
		starCost.SetCost(cost);
		ShowStars(true, false, false);
	}

	public void SetStarPaid() {
		ShowStars(false, true, false);
	}

	public void SetStarResult(EventResultType? result) {
		stars.SetStarValue(result);
		ShowStars(false, false, true);
	}

	private void ShowStars(bool cost, bool paid, bool result) {
		starCost.Show(cost, true);
		starPaid.SetActive(paid);
		stars.Show(result, true);
	}

	/// <summary>
	/// The description of the event's type.
	/// </summary>
	public void SetEventSummary(League league, AbstractEvent leagueEvent) {
		summary.text = ServiceManager.Localise(LanguageKeys.GetEventDescription(leagueEvent.eventType));
		summary.gameObject.SetActive(true);
		onlineLeaderboard.gameObject.SetActive(false);
		localLeaderboard.gameObject.SetActive(false);
	}

	/// <summary>
	/// The best friend's score stored for the event; hidden when there is none.
	/// </summary>
	public void SetOnlineLeaderboard(League league, AbstractEvent leagueEvent) {
		summary.gameObject.SetActive(false);
		bool hasFriend = ProfileManager.hasFriendEventHighscore(league, leagueEvent);
		onlineLeaderboard.gameObject.SetActive(hasFriend);

		if (hasFriend) {
			onlineLeaderboard.text = ProfileManager.GetFriendEventHighscoreName(league, leagueEvent) + " " + leagueEvent.FormatScore(ProfileManager.GetFriendEventHighscoreValue(league, leagueEvent));
		}
	}

	/// <summary>
	/// The local best as text, or null when there is none.
	/// </summary>
	public void SetLocalLeaderboard(string highscore) {
		localLeaderboard.gameObject.SetActive(highscore != null);
		localLeaderboard.text = highscore;
	}
}
