using UnityEngine;



/// <summary>
/// Straight path between two neighbouring nodes. It owns no sprites; it borrows the edge sprites of
/// both end nodes.
/// </summary>
public class StraightNodeConnector : NodeConnector
{
	//Part of the path between A and B
	public UISprite solidLineA;
	//Part of the path between A and B
	public UISprite solidLineB;
	//Part of the path between A and B
	public UISprite dashedLineA;
	//Part of the path between A and B
	public UISprite dashedLineB;

	#region overrides
	/// <summary>
	/// Places this NodeConnector into an open slot between two nodes
	/// </summary>
	/// <param name="a">The NodeController that the a Node connector is going to</param>
	/// <param name="aDirection">The direction that A is pointing towards B</param>
	/// <param name="b">The NodeController within the aDirection on a</param>
	public override void Place(NodeController a, NodeController.NodeDirection aDirection, NodeController b) {
		//Store the nodes
		this.nodeA = a;
		// Place must run before Refresh or any traversal, because UpdateAvailability and
		// EvaluatePosition use what it stores.
		this.nodeB = b;

		//Get the opposide direction
		NodeController.NodeDirection bDirection = NodeController.GetInverse(aDirection);

		//Then pull references to our sprites
		dashedLineA = nodeA.graphics.GetDash(aDirection);
		// B uses the opposite side: if A links Right, B's half is its Left sprite.
		dashedLineB = nodeB.graphics.GetDash(bDirection);
		
		solidLineA = nodeA.graphics.GetSolid(aDirection);
		solidLineB = nodeB.graphics.GetSolid(bDirection);

		//Default start as dashes
		dashedLineA.gameObject.SetActive(true);
		// Starts dashed; solid halves stay as they were until UpdateAvailability runs.
		dashedLineB.gameObject.SetActive(true);
	}

	// Use this for initialization
	void Start ()
	{	
	}

	/// <summary>
	/// Updates the availability.
	/// </summary>
	protected override void UpdateAvailability ()
	{
		// Exactly one style shows per half: solid only when both ends are selectable.
		dashedLineA.gameObject.SetActive(!isTraversable);
		dashedLineB.gameObject.SetActive(!isTraversable);

		solidLineA.gameObject.SetActive(isTraversable);
		solidLineB.gameObject.SetActive(isTraversable);
	}

	/// <summary>
	/// Converts the normal value to a point along the perceived path coordinates
	/// </summary>
	/// <returns>The <see cref="Vector3"/> position of where the node is along the path</returns>
	/// <param name="normal">Normal value between 0 and 1 where 0 is the beginning of the path, and 1 is the end of the path</param>
	protected override Vector3 EvaluatePosition (float normal)
	{
		// Linear between node centres, not anchors. A normal of 0.5 is the midpoint.
		return Vector3.Lerp (traversalSource.transform.position, traversalTarget.transform.position, normal);
	}

	#endregion
}
