/*
 * Owns the node map of a league and the selection moving across it. Nodes are gathered from
 * children on Awake. Each enable refreshes them and selects the saved node, falling back to a
 * default node. Moves either follow a traversable connector or glide the focus target to a node
 * that is not directly connected. While a move animates, currentNode is null, which blocks further
 * moves until the completion callback restores it. Selection changes fire onNodeDeselect for the
 * old node before onNodeSelect for the new one.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeagueMapController : MonoBehaviour
{
	public static readonly float CellSize = 256;

	public League league;
	public Transform connectors;

	public StraightNodeConnector straightNodePrefab;
	public CornerNodeConnector cornerNodePrefab;
	public FocusTargetController focusTargetPrefab;

	public int rows = 20;
	public int columns = 20;

	public bool FollowFocus;

	public NodeController currentNode;
	public FocusTargetController focusTarget;
	public NodeController activeNode{get;private set;}
	/// <summary>
	/// Linear scan returning the first node flagged as default, or null if none is.
	/// </summary>
	public NodeController defaultNode{
		get{
			foreach(var node in nodes){
				if(node.isDefaultNode){
					return node;
				}
			}

			return null;
		}
	}

	public event Action<NodeController> onNodeSelect;
	public event Action<NodeController> onNodeDeselect;

	private List<NodeController> nodes;

	/// <summary>
	/// Requires focusTarget to be set; the focus jumps straight to the node rather than animating.
	/// </summary>
	private void SelectNode(NodeController node, bool immediate = false){
		if(currentNode != null){
			currentNode.SetSelected(false, immediate);

			if(onNodeDeselect != null){
				onNodeDeselect(currentNode);
			}
		}

		focusTarget.transform.position = node.transform.position;
		currentNode = node;
		node.SetSelected(true, immediate);

		if(onNodeSelect != null){
			onNodeSelect(currentNode);
		}
	}

	void Awake(){
		nodes = new List<NodeController>(GetComponentsInChildren<NodeController>());
	}

	private void SetDefaultNode(){
		// A saved id that matches no node falls through to the default flag. If neither matches,
		// the previous selection is left as it was.
		string defaultMapSelection = ProfileManager.GetDefaultMapSelection(PlayState.current.activeLeague);

		if(!string.IsNullOrEmpty(defaultMapSelection)){
			foreach(var node in nodes){
				if(node.id == defaultMapSelection){
					SelectNode(node, true);
					return;
				}
			}
		}

		foreach(var node in nodes){
			if(node.isDefaultNode){
				SelectNode(node, true);
				return;
			}
		}
	}

	void Start(){
	
	}

	void OnEnable(){
		Refresh();

		SetDefaultNode();
	}

	public void Refresh(){
		foreach(var node in nodes){
			node.Refresh();
		}
	}

	void LateUpdate(){
		if(FollowFocus){
			// Keeps the map's offset from its parent equal to its offset from the focus target.
			// For example, with map and parent at (0,0,0) and target at (3,0,0), the map moves to
			// (-3,0,0).
			transform.position = transform.parent.position + (transform.position - focusTarget.transform.position);
		}
	}

	public bool CanMove(NodeController.NodeDirection direction){
		if(currentNode == null){
			return false;
		}

		var connector = currentNode.GetConnector(direction);

		return connector != null
			&& connector.isTraversable;
	}

	/// <summary>
	/// Linear search returning the first node at that cell, or null.
	/// </summary>
	public NodeController GetNode(int col, int row){
		foreach(var node in nodes){
			if(node.col == col && node.row == row){
				return node;
			}
		}

		return null;
	}

	public void Move(NodeController.NodeDirection direction){
		if(currentNode == null){
			return;
		}

		var connector = currentNode.GetConnector(direction);
		var canMove = connector != null
			&& connector.isTraversable;

		if(canMove){
			var startNode = currentNode;
			currentNode.SetSelected(false);

			if(onNodeDeselect != null){
				onNodeDeselect(currentNode);
			}

			// Nulling currentNode here makes CanMove and both Move overloads refuse input until
			// the traversal callback reports the arrival node.
			currentNode = null;

			// The target is selected and announced immediately, before the animation runs.
			var targetNode = connector.Target(startNode);

			targetNode.SetSelected(true);

			if(onNodeSelect != null){
				onNodeSelect(targetNode);
			}

			connector.TraverseFrom(startNode, (Vector3 position) => {
				focusTarget.transform.position = position;
			},
			(NodeController target) => {
				currentNode = target;
			});
		}
		else{
			currentNode.AnimateNotAllowed();
		}
	}

	/// <summary>
	/// At speed 2 the lerp takes about half a second, using smoothed frame time and clamping so it
	/// ends exactly on the target.
	/// </summary>
	private IEnumerator MoveToTarget(Transform start, Transform target, Action completeCallback){
		var progress = 0f;
		var speed = 2f;

		while(progress < 1){
			progress += Time.smoothDeltaTime * speed;
			progress = Mathf.Clamp01(progress);

			focusTarget.transform.position = Vector3.Lerp(start.position, target.position, progress);

			yield return null;
		}

		completeCallback();
	}

	public void Move(NodeController node){
		if(currentNode == null){
			return;
		}

		// A null or unselectable node plays the deny sound and shakes the current node instead of
		// moving.
		if(node == null || !node.isSelectable){
			AudioManager.Instance.PlaySoundGroup(AudioManager.SoundGroup.ui_deny);

			currentNode.AnimateNotAllowed();
		}
		else{
			AudioManager.Instance.PlaySoundGroup(AudioManager.SoundGroup.ui_press);

			// A directly connected node goes through the connector path. Otherwise the focus
			// glides straight there, ignoring connectors.
			var directionValue = currentNode.getNodeConnectionPoint(node);
			
			if(directionValue != null){
				var direction = directionValue.Value;

				Move(direction);
			}
			else{
				focusTarget.transform.position = node.transform.position;

				var startTransform = currentNode.transform;

				currentNode.SetSelected(false);

				if(onNodeDeselect != null){
					onNodeDeselect(currentNode);
				}

				node.SetSelected(true);

				if(onNodeSelect != null){
					onNodeSelect(node);
				}

				currentNode = null;

				StartCoroutine(MoveToTarget(startTransform, node.transform, () => {
					currentNode = node;
				}));
			}
		}
	}
}
