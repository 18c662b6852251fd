using UnityEngine;



/// <summary>
/// Link between nodeA and nodeB. It animates a move along its path over a fixed time and passes
/// completion on to the far node. Both ends must be assigned, since isTraversable reads both.
/// </summary>
public abstract class NodeConnector : MonoBehaviour
{
	/// <summary>
	/// Seconds for one traversal, shared by every connector.
	/// </summary>
	private static float traversalTime = 0.5f;

	public NodeController nodeA;
	public NodeController nodeB;

	protected NodeController traversalTarget;
	protected NodeController traversalSource;
	private System.Action<Vector3> traversalUpdateCallback;
	private System.Action<NodeController> traversalCompleteCallback;
	/// <summary>
	/// Null means idle; having a value is the traversing flag.
	/// </summary>
	private float? traversalStartTime;
	private float traversalNormal;

	/// <summary>
	/// Gets a value indicating whether this <see cref="NodeConnector"/> is traversing
	/// to another endpoint
	/// </summary>
	/// <value><c>true</c> if is traversing; otherwise, <c>false</c>.</value>
	private bool isTraversing {
		get { return traversalStartTime != null;}
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="NodeConnector"/> has valid connections
	/// and can be traversed from one side to the next.
	/// </summary>
	/// <value><c>true</c> if is traversable; otherwise, <c>false</c>.</value>
	public bool isTraversable {
		get { return nodeA.isSelectable && nodeB.isSelectable;}
	}

	// Use this for initialization
	void Start ()
	{	
	}

	/// <summary>
	/// Update the visual display of this Node Connector.
	/// </summary>
	public void Refresh() {
		UpdateAvailability();
	}
	
	public void Update() {		
		//If we are traversing
		if (traversalStartTime.HasValue) {
			//Calculate the current normal position
			traversalNormal = Mathf.Clamp01((Time.time - traversalStartTime.Value) / traversalTime);

			Vector3 point = EvaluatePosition(traversalNormal);

			traversalUpdateCallback(point);

			//If we are done, fire complete callback
			if (traversalNormal == 1) {
				//Store the callback
				var completeCallback = traversalCompleteCallback;
				//Store the traversal target
				var target = traversalTarget;
				//Clear the callback
				traversalCompleteCallback = null;
				//Clear some stuffs
				traversalStartTime = null;
				// All state is cleared before the callback fires, so the callback can start a new
				// traversal here without it being wiped.
				traversalUpdateCallback = null;
				traversalTarget = null;
				traversalSource = null;
				//fire the callback
				completeCallback(target);
			}
		}
	}

	/// <summary>
	/// Determines the opposite node 
	/// </summary>
	/// <returns>The opposite node.</returns>
	/// <param name="source">Source.</param>
	public NodeController Target(NodeController source) {
		// Any node other than nodeA gets nodeA back, including a node not on this connector.
		if (source == nodeA) {
			return nodeB;
		} else
			return nodeA;
	}

	/// <summary>
	/// Traverses from one node to another.
	/// </summary>
	/// <param name="source">Source.</param>
	public void TraverseFrom(NodeController source, System.Action<Vector3> updateCallback, System.Action<NodeController> completeCallback) {
		// Calling again mid-traversal restarts the clock and replaces both callbacks; the earlier
		// complete callback never fires.
		traversalTarget = source == nodeA ? nodeB : nodeA;
		traversalSource = source;
		traversalStartTime = Time.time;
		traversalUpdateCallback = updateCallback;
		traversalCompleteCallback = completeCallback;
	}

	/// <summary>
	/// Completion always flows to the node opposite the source.
	/// </summary>
	public void Complete(NodeController source) {
		var node = Target(source);
		node.SiblingComplete();
	}

	/// <summary>
	/// Places this NodeConnector into an open slot between two nodes
	/// </summary>
	/// <param name="a">The NodeController that the a Node connector is going to</param>
	/// <param name="aDirection">The direction that A is pointing towards B</param>
	/// <param name="b">The NodeController within the aDirection on a</param>
	public abstract void Place(NodeController a, NodeController.NodeDirection aDirection, NodeController b);


	/// <summary>
	/// Updates the availability.
	/// </summary>
	protected abstract void UpdateAvailability();

	/// <summary>
	/// Converts the normal value to a point along the perceived path coordinates
	/// </summary>
	/// <returns>The <see cref="Vector3"/> position of where the node is along the path</returns>
	/// <param name="normal">Normal value between 0 and 1 where 0 is the beginning of the path, and 1 is the end of the path</param>
	protected abstract Vector3 EvaluatePosition (float normal);
}
