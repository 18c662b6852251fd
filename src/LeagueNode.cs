using UnityEngine;



/// <summary>
/// Node that leads to another league. It counts as complete once that league is unlocked.
/// </summary>
public class LeagueNode : NodeBehaviour
{
	public League league;

	private static readonly string icon = "TrophyIcon";
	private static readonly int iconWidth = 80;
	private static readonly int iconHeight = 80;

	public override bool useLeaderboards {
		get { return false; }
	}

	#region implemented abstract members of UnlockNode

	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// Is this node currently selectable
	/// </summary>
	/// <value>If <c>true</c> then this node can be selected; otherwise, <c>false</c>.</value>
	public override bool isSelectable {
		get { return ProfileManager.isLeagueUnlocked(league); }
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="NodeBehaviour"/> uses 
	/// stars
	/// </summary>
	/// <value><c>true</c> if uses stars; otherwise, <c>false</c>.</value>
	public override bool useStars {
		get {
			return false;
		}
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="NodeBehaviour"/> uses 
	/// star cost.
	/// </summary>
	/// <value><c>true</c> if uses star cost; otherwise, <c>false</c>.</value>
	public override bool useStarCost {
		get {
			return false;
		}
	}

	/// <summary>
	/// Requires league to be assigned; id, isSelectable and isComplete all read it.
	/// </summary>
	public override string id {
		get {
			return league.id;
		}
	}

	public override void Regenerate (NodeController controller)
	{
	}

	public override bool isComplete {
		get {
			return ProfileManager.isLeagueUnlocked(league);
		}
	}

	public override void Refresh ()
	{	
	}

	public override void Activate ()
	{
		// Makes the linked league current, then leaves the map.
		ProfileManager.SetCurrentLeague (league);
		TitleUI.Back ();
	}

	/// <summary>
	/// Every neighbour completion marks the active league complete. Unlocking and the new flag
	/// happen only the first time.
	/// </summary>
	public override void SiblingComplete ()
	{
		//Mark the reference league as complete		
		ProfileManager.CompleteLeague(PlayState.current.activeLeague);

		if (!ProfileManager.isLeagueUnlocked(league)) {
			//Set the unlocked league controller as a new league
			controller.MarkAsNew(true);

			//Unlock the league
			ProfileManager.UnlockLeague(league);
		}
	}

	public override void SetDetails (LeagueNodeDetailsController detailsController)
	{
		detailsController.SetTitle(LanguageKeys.LeagueUnlocked);
		detailsController.SetActionText(LanguageKeys.NextLeague);
		//then reveal the league to the user if not null
		if (league == null) {
			detailsController.SetTranslatedDescription(string.Format(ServiceManager.Localise(LanguageKeys.TourCompleteComingEnd), ServiceManager.Localise(PlayState.current.activeLeague.title)));
		}
		else if (league.isComingSoon) {
			detailsController.SetTranslatedDescription(string.Format(ServiceManager.Localise(LanguageKeys.TourCompleteComingSoonDescription), ServiceManager.Localise(PlayState.current.activeLeague.title)));
		} else {
			detailsController.SetTranslatedDescription(string.Format(ServiceManager.Localise(LanguageKeys.TourCompleteDescription), ServiceManager.Localise(PlayState.current.activeLeague.title), ServiceManager.Localise(league.title)));
		}
	}

	public override bool isLoading {
		get {
			return false;
		}
	}
	#endregion
}
