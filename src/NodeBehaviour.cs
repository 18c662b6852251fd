using UnityEngine;



/// <summary>
/// Per-type logic of a map node. The NodeController on the same object assigns controller in its
/// Awake, so controller is unset before that runs.
/// </summary>
[RequireComponent(typeof(NodeController))]
public abstract class NodeBehaviour : MonoBehaviour
{

	public NodeController controller;

	#region implemented abstract members of UnlockNode

	/// <summary>
	/// Is this node currently selectable
	/// </summary>
	/// <value>If <c>true</c> then this node can be selected; otherwise, <c>false</c>.</value>
	public abstract bool isSelectable {
		// Also decides traversability: a connector needs both of its end nodes selectable.
		get;
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="NodeBehaviour"/> uses 
	/// stars
	/// </summary>
	/// <value><c>true</c> if uses stars; otherwise, <c>false</c>.</value>
	public abstract bool useStars {
		get;
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="NodeBehaviour"/> uses 
	/// star cost.
	/// </summary>
	/// <value><c>true</c> if uses star cost; otherwise, <c>false</c>.</value>
	public abstract bool useStarCost {
		get;
	}

	/// <summary>
	/// When false, the controller hides the crown on every refresh.
	/// </summary>
	public abstract bool useLeaderboards {
		get;
	}

	/// <summary>
	/// Drives the controller's loading crown on each refresh.
	/// </summary>
	public abstract bool isLoading {
		get;
	}

	/// <summary>
	/// Gets the id.
	/// </summary>
	/// <value>The id.</value>
	public abstract string id {
		get;
	}

	/// <summary>
	/// Regenerate the look of this node on the map
	/// </summary>
	/// <param name="controller">Controller.</param>
	public abstract void Regenerate (NodeController controller);

	/// <summary>
	/// Gets a value indicating whether this <see cref="NodeBehaviour"/> is completed yet
	/// </summary>
	/// <value><c>true</c> if is completed; otherwise, <c>false</c>.</value>
	public abstract bool isComplete {
		// When true, selecting or activating the node completes every neighbour. This repeats on
		// each later selection, so SiblingComplete implementations must tolerate being called
		// again.
		get;
	}

	/// <summary>
	/// Regenerate this node (like icons and details and whatnot)
	/// </summary>
	public abstract void Refresh ();

	/// <summary>
	/// This node was activated
	/// </summary>
	public abstract void Activate ();

	/// <summary>
	/// A sibling node was activated, react appropriately to this event if exists
	/// </summary>
	public abstract void SiblingComplete ();

	/// <summary>
	/// Sets the detailsController contents
	/// </summary>
	/// <param name="detailsController">Details controller.</param>
	public abstract void SetDetails(LeagueNodeDetailsController detailsController);

	#endregion

	/// <summary>
	/// Default does nothing; node types with leaderboards override it.
	/// </summary>
	public virtual void ShowLeaderboard () {

	}

	 /// <summary>
	 /// Called only when the controller selects the node, not on deselection.
	 /// </summary>
	 public virtual void Select () {

	 }
}
