using UnityEngine;

/// <summary>
/// Map node that blocks the path until the player pays stars. It has two separate states. It is
/// unlocked (selectable) once a neighbour completes. It is open once paid, and open is what counts
/// as complete.
/// </summary>
public class GateNode : NodeBehaviour
{
	//this is the id that the GateNode will attempt to unlock on the league model that the node belongs too.
	public string gateId;

	//the amount of stars that needs to be paid to unlock this node
	public int openCost;

	//the icon used when the node is closed
	private static readonly string nodeClosedIcon = "lock-icon";

	//the width of the closed icon
	private static readonly int nodeClosedIconWidth = 58;

	//the height of the closed icon
	private static readonly int nodeClosedIconHeight = 65;

	/// <summary>
	/// Open means the star cost has been paid for this gate in the active league. This is stricter
	/// than unlocked, which only makes the node reachable.
	/// </summary>
	private bool isOpen {
		get { return ProfileManager.isGateOpen(PlayState.current.activeLeague, gateId); }
	}

	private bool canOpen {
		get { return openCost >= ProfileManager.GetStarMax(); }
	}

	public override bool useLeaderboards {
		get { return false; }
	}

	// Use this for initialization
	void Start ()
	{
	}

	#region implemented abstract members of UnlockNode

	/// <summary>
	/// Is this node currently selectable
	/// </summary>
	/// <value>If <c>true</c> then this node can be selected; otherwise, <c>false</c>.</value>
	public override bool isSelectable {
		// Selectable as soon as a neighbour has completed and unlocked the gate, before any stars
		// are paid.
		get { return ProfileManager.isGateUnlocked(PlayState.current.activeLeague, gateId); }
	}

	public override string id {
		get {
			return gateId;
		}
	}

	public override void Regenerate (NodeController controller)
	{
	}

	/// <summary>
	/// Start this node logic
	/// </summary>
	public override void Refresh ()
	{
		//Setup open icon
		if (ProfileManager.isGateOpen (PlayState.current.activeLeague, id)) {

			//Hide the icon if one exists
			controller.HideIcon ();

		} else {

			//otherwise set it to the closed icon
			controller.setIcon (nodeClosedIcon, nodeClosedIconWidth, nodeClosedIconHeight);

		}

		controller.cost.SetCost (openCost);

		bool hideCost = controller.isSelected || isOpen;
		controller.cost.Show (!hideCost, false);
	}

	/// <summary>
	/// When a sibling node completes, it calls this function
	/// </summary>
	public override void SiblingComplete ()
	{
		// Both branches mark the node new. Only the first completion unlocks the gate and passes
		// true, so justUnlocked is set only then.
		if (!ProfileManager.isGateUnlocked (PlayState.current.activeLeague, gateId)) {


			//report the gate as unlocked
			ProfileManager.UnlockGate (PlayState.current.activeLeague, gateId);

			controller.MarkAsNew (true);
		} else {
			controller.MarkAsNew (false);
		}
	}

	/// <summary>
	/// Activate the gate - a user clicked on this node
	/// </summary>
	public override void Activate ()
	{
		// Already-open is checked first, so an open gate never charges again. Example: openCost 30
		// with 25 stars shows the not-enough dialog with 30 and 25.
		int totalStars = ProfileManager.GetStarTotal(PlayState.current.activeLeague);
		if (isOpen) {
			Dialogs.GateAlreadyUnlocked ();
		} else if (totalStars >= openCost) {
			// Once opened, isComplete turns true, so the controller's Activate completes the
			// neighbours in the same tap.
			ProfileManager.OpenGate (PlayState.current.activeLeague, gateId);
			Dialogs.GateUnlocked ();
		} else {
			Dialogs.NotEnoughStarsToUnlock (openCost, totalStars);
		}

	}

	/// <summary>
	/// Populate the specified detailsController information about this node
	/// </summary>
	/// <param name="detailsController">Details controller.</param>
	public override void SetDetails (LeagueNodeDetailsController detailsController)
	{
		if (isOpen) {
			detailsController.SetTitle (LanguageKeys.Unlocked);
			detailsController.SetStarPaid ();
			detailsController.SetTranslatedDescription (ServiceManager.Localise (LanguageKeys.EventUnlockedDescription));
			detailsController.SetActionText (LanguageKeys.Unlocked);
		} else {
			detailsController.SetTitle (LanguageKeys.Locked);
			detailsController.SetStarCost (openCost);
			detailsController.SetActionText (LanguageKeys.Unlock);
			detailsController.SetTranslatedDescription (ServiceManager.Localise(LanguageKeys.EventLockedDescription));
		}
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

	/// <summary>
	/// Gets a value indicating whether this <see cref="NodeBehaviour"/> is complete
	/// </summary>
	/// <value><c>true</c> if complete; otherwise, <c>false</c>.</value>
	public override bool isComplete {
		// Completion follows payment, not unlocking, so nodes beyond the gate stay shut until it
		// is paid.
		get {
			return ProfileManager.isGateOpen (PlayState.current.activeLeague, gateId);
		}
	}

	public override bool isLoading {
		get {
			return false;
		}
	}

	#endregion
}
