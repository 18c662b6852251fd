using UnityEngine;

/// <summary>
/// The league map menu. A LeagueMapLoader hands it the map to drive. Direction presses move along
/// the map, the action button activates the selected node, and each selection fills the details.
/// </summary>
public class LeagueUIController : MonoBehaviour {
	public LeagueNodeDetailsController details;

	private LeagueMapController map;

	public void SetActiveMap(LeagueMapController map) {
		if (this.map != null) {
			this.map.onNodeSelect -= OnNodeSelect;
		}

		this.map = map;
		map.onNodeSelect += OnNodeSelect;

		// The map may have selected its default node already, when it was enabled.
		if (map.currentNode != null) {
			OnNodeSelect(map.currentNode);
		}
	}

	private void OnNodeSelect(NodeController node) {
		node.SetDetails(details);
	}

	void OnPressLeft() {
		map.Move(NodeController.NodeDirection.Left);
	}

	void OnPressRight() {
		map.Move(NodeController.NodeDirection.Right);
	}

	void OnPressUp() {
		map.Move(NodeController.NodeDirection.Up);
	}

	void OnPressDown() {
		map.Move(NodeController.NodeDirection.Down);
	}

	/// <summary>
	/// Ignored while the map moves between nodes. The details show the node's state after it acted.
	/// </summary>
	public void OnClick_Activate() {
		NodeController node = map.currentNode;
		if (node != null) {
			node.Activate();
			node.SetDetails(details);
		}
	}
}
