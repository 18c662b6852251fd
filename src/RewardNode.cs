using UnityEngine;


/// <summary>
/// Chest node. A neighbour's completion unlocks it, and claiming records and applies the reward.
/// Claimed counts as complete, which opens the nodes beyond it.
/// </summary>
public class RewardNode : NodeBehaviour
{
	public Reward reward;

	//the amount of stars that needs to be paid to unlock this nodw
	public int claimCost;

	//The icon used when the reward is claimed
	private static readonly string nodeClaimedIcon = "none";
	/// <summary>
	/// Size of the icon shown once the reward is claimed.
	/// </summary>
	private static readonly int nodeClaimedIconWidth = 20;
	private static readonly int nodeClaimedIconHeight = 20;

	//The icon used when the reward is unclaimed
	private static readonly string nodeUnclaimedIcon = "chestIcon";
	private static readonly int nodeUnclaimedIconWidth = 70;
	private static readonly int nodeUnclaimedIconHeight = 80;

	/// <summary>
	/// Is this unlock node unlocked yet?
	/// </summary>
	/// <value><c>true</c> if is unlocked; otherwise, <c>false</c>.</value>
	private bool isUnlocked {
		// Unlocked only means reachable; claimed means paid out. The two are tracked separately
		// per league.
		get { return ProfileManager.isLeagueRewardUnlocked (PlayState.current.activeLeague, reward); }
	}

	/// <summary>
	/// Is this unlock node claimed yet?
	/// </summary>
	/// <value><c>true</c> if is claimed; otherwise, <c>false</c>.</value>
	private bool isClaimed {
		get { return ProfileManager.isLeagueRewardClaimed (PlayState.current.activeLeague, reward); }
	}

	// Use this for initialization
	void Start ()
	{
	}

	#region implemented abstract members of UnlockNode

	public override bool useLeaderboards {
		get { return false; }
	}

	public override void Regenerate (NodeController controller)
	{
	}

	/// <summary>
	/// Start this node logic
	/// </summary>
	public override void Refresh ()
	{
		//Set the icon for the claimed state
		if (isClaimed) {
			// Both states set an icon, so this node's icon is always visible.
			controller.setIcon (nodeClaimedIcon, nodeClaimedIconWidth, nodeClaimedIconHeight);
		} else {
			controller.setIcon (nodeUnclaimedIcon, nodeUnclaimedIconWidth, nodeUnclaimedIconHeight);
		}

		controller.cost.SetCost (claimCost);

		bool hideCost = controller.isSelected || isClaimed;
		controller.cost.Show (!hideCost, false);
	}

	/// <summary>
	/// Activate the reward - a user clicked on this node
	/// </summary>
	public override void Activate ()
	{
		// Claims only once. Example: claimCost 10 with 12 stars claims; 9 stars, or an earlier
		// claim, plays the not-allowed animation.
		int totalStars = ProfileManager.GetStarTotal();
		if (totalStars >= claimCost && !isClaimed) {
			// The claim is recorded before the reward is applied. isComplete is then true, so the
			// controller completes neighbours in the same tap.
			ProfileManager.ClaimLeagueReward(PlayState.current.activeLeague, reward);

			ShopService.Apply(reward);
		} else {
			controller.AnimateNotAllowed();
		}

	}

	/// <summary>
	/// Perform actions once when an adjoining node is completed
	/// </summary>
	public override void SiblingComplete ()
	{
		// Only the first completion unlocks and flags the node; later calls change nothing.
		if (!isUnlocked) {
			ProfileManager.UnlockLeagueReward(PlayState.current.activeLeague, reward);

			controller.MarkAsNew(true);
		}
	}

	/// <summary>
	/// Populate the specified detailsController information.
	/// </summary>
	/// <param name="detailsController">Details controller.</param>
	public override void SetDetails (LeagueNodeDetailsController detailsController)
	{
		if (isClaimed) {
			detailsController.SetTitle (LanguageKeys.BonusClaimed);
			detailsController.SetStarPaid ();
			detailsController.SetActionText(LanguageKeys.Collected,false);
			// Both texts show reward.softCurrency, run through the settings' currency formatter.
			detailsController.SetTranslatedDescription(string.Format(ServiceManager.Localise(LanguageKeys.RewardClaimedDescription), ServiceManager.Settings.formatSoftCurrency(reward.softCurrency)));
		} else {
			detailsController.SetTitle (LanguageKeys.BonusUnclaimed);
			detailsController.SetStarCost (claimCost);
			detailsController.SetTranslatedDescription (string.Format(ServiceManager.Localise(LanguageKeys.RewardDescription), ServiceManager.Settings.formatSoftCurrency(reward.softCurrency)));
			detailsController.SetActionText (LanguageKeys.Collect, true);
		}
	}

	/// <summary>
	/// Is this node currently selectable
	/// </summary>
	/// <value>If <c>true</c> then this node can be selected; otherwise, <c>false</c>.</value>
	public override bool isSelectable {
		get { return isUnlocked; }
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
			return true;
		}
	}

	public override string id {
		get {
			// Requires reward to be assigned; every state lookup passes it.
			return reward.rewardId;
		}
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="NodeBehaviour"/> is completed yet
	/// </summary>
	/// <value><c>true</c> if is completed; otherwise, <c>false</c>.</value>
	public override bool isComplete {
		get {
			// Neighbours beyond a chest only open after it is claimed.
			return isClaimed;
		}
	}

	public override bool isLoading {
		get {
			return false;
		}
	}

	#endregion
}
