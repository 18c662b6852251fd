/*
 * Draws an L-shaped link between two map nodes that meet at a right angle and moves travellers
 * along it through the corner. Place records both nodes, asks node b which of its sides faces node
 * a, and puts the corner where the two anchors' axes cross. It then borrows each node's own solid
 * and dashed line sprites for the sides used. UpdateAvailability shows the dashed set while the
 * link is not traversable and the solid set once it is. Place must run before UpdateAvailability,
 * because the line sprites are only assigned there.
 */
using UnityEngine;

public class CornerNodeConnector : NodeConnector
{
	public UISprite cornerSolid;
	public UISprite cornerDashed;
	public UISprite solidLineA;
	public UISprite solidLineB;
	public UISprite dashedLineA;
	public UISprite dashedLineB;

	void Start(){

	}

	/// <summary>
	/// Ends early after logging if b has no side facing a, leaving the line sprites unassigned.
	/// </summary>
	public override void Place(NodeController a, NodeController.NodeDirection aDirection, NodeController b){
		nodeA = a;
		nodeB = b;

		var aAnchorPosition = a.getAnchorPosition(aDirection);
		var bDirection = b.getNodeConnectionPoint(a);

		if(bDirection == null){
			Debug.LogError("Could not find connection to " + a.name);
			return;
		}

		var bAnchorPosition = b.getAnchorPosition(bDirection.Value);

		transform.position = new Vector3(aAnchorPosition.y, bAnchorPosition.x, aAnchorPosition.z); 

		int angle = 0;

		// Each branch matches one pair of sides in either order. The side facing up or down
		// supplies x and the side facing left or right supplies y. For example, a facing Down with
		// anchor (10, 50, 0) and b facing Left with anchor (40, 20, 0) puts the corner at (10, 20,
		// 0) and selects the 90 degree sprite rotation.
		if(aDirection == NodeController.NodeDirection.Down && bDirection.Value == NodeController.NodeDirection.Left
			|| bDirection.Value == NodeController.NodeDirection.Down && aDirection == NodeController.NodeDirection.Left){
			if(aDirection == NodeController.NodeDirection.Down){
				transform.position = new Vector3(aAnchorPosition.x, bAnchorPosition.y, aAnchorPosition.z);
			}
			else{
				transform.position = new Vector3(bAnchorPosition.x, aAnchorPosition.y, aAnchorPosition.z);
			}

			angle = 90;
		}
		else if(aDirection == NodeController.NodeDirection.Down && bDirection.Value == NodeController.NodeDirection.Right
			|| bDirection.Value == NodeController.NodeDirection.Down && aDirection == NodeController.NodeDirection.Right){
			if(aDirection == NodeController.NodeDirection.Down){
				transform.position = new Vector3(aAnchorPosition.x, bAnchorPosition.y, aAnchorPosition.z);
			}
			else{
				transform.position = new Vector3(bAnchorPosition.x, aAnchorPosition.y, aAnchorPosition.z);
			}

			angle = 180;
		}
		else if(aDirection == NodeController.NodeDirection.Up && bDirection.Value == NodeController.NodeDirection.Left
			|| bDirection.Value == NodeController.NodeDirection.Up && aDirection == NodeController.NodeDirection.Left){
			if(aDirection == NodeController.NodeDirection.Up){
				transform.position = new Vector3(aAnchorPosition.x, bAnchorPosition.y, aAnchorPosition.z);
			}
			else{
				transform.position = new Vector3(bAnchorPosition.x, aAnchorPosition.y, aAnchorPosition.z);
			}

			angle = 0;
		}
		else if(aDirection == NodeController.NodeDirection.Up && bDirection.Value == NodeController.NodeDirection.Right
			|| bDirection.Value == NodeController.NodeDirection.Up && aDirection == NodeController.NodeDirection.Right){
			if(aDirection == NodeController.NodeDirection.Up){
				transform.position = new Vector3(aAnchorPosition.x, bAnchorPosition.y, aAnchorPosition.z);
			}
			else{
				transform.position = new Vector3(bAnchorPosition.x, aAnchorPosition.y, aAnchorPosition.z);
			}

			angle = 270;
		}

		// Rotates only about z, so the corner sprite turns within the 2D map plane.
		transform.eulerAngles = new Vector3(0, 0, angle);

		// These sprites belong to the nodes' graphics, not to this connector, so toggling them
		// changes what the nodes display.
		dashedLineA = nodeA.graphics.GetDash(aDirection);
		dashedLineB = nodeB.graphics.GetDash(bDirection.Value);

		solidLineA = nodeA.graphics.GetSolid(aDirection);
		solidLineB = nodeB.graphics.GetSolid(bDirection.Value);

		// A new connector starts out in its untraversable, dashed look.
		dashedLineA.gameObject.SetActive(true);
		dashedLineB.gameObject.SetActive(true);
		cornerDashed.gameObject.SetActive(true);
	}

	protected override void UpdateAvailability(){
		dashedLineA.gameObject.SetActive(!isTraversable);
		dashedLineB.gameObject.SetActive(!isTraversable);
		cornerDashed.gameObject.SetActive(!isTraversable);

		solidLineA.gameObject.SetActive(isTraversable);
		solidLineB.gameObject.SetActive(isTraversable);
		cornerSolid.gameObject.SetActive(isTraversable);
	}

	/// <summary>
	/// Splits the path into two equal halves that meet at the corner. For example, normal 0.25
	/// gives the point halfway from the source to the corner, and 0.75 gives the point halfway from
	/// the corner to the target.
	/// </summary>
	protected override Vector3 EvaluatePosition(float normal){
		// The transform origin in world space, which is the corner point computed by Place.
		var cornerPosition = transform.TransformPoint(Vector3.zero);

		if(normal < 0.5){
			return Vector3.Lerp(traversalSource.transform.position, cornerPosition, normal * 2);
		}

		return Vector3.Lerp(cornerPosition, traversalTarget.transform.position, (normal - 0.5f) * 2);
	}
}
