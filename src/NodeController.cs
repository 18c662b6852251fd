using UnityEngine;



/// <summary>
/// Display and wiring shared by every map node. Type-specific logic lives in the NodeBehaviour on
/// the same object. Each of the four neighbours and connectors may be null where there is no link.
/// </summary>
public class NodeController : MonoBehaviour
{
	private NodeBehaviour nodeBehaviour;

	#region Animation Members
	public TweenToggle notAllowedTween;
	public GameObject newBreadcrumb;
	/// <summary>
	/// Only ever set to true here, so a node stays new for this object's lifetime.
	/// </summary>
	bool isNew = false;
	/// <summary>
	/// Changed only when MarkAsNew gets a value; JustCompletedDirection reads it from neighbours.
	/// </summary>
	private bool _justUnlocked = false;
	#endregion

	public bool justUnlocked {
		get { return _justUnlocked; }
	}

	#region Display Information
	public Color lockedColour;
	public Color unlockedColour;
	public Color iconLockedColour;
	public Color iconUnlockedColour;
	public UISprite selectCircle;
	
	/// <summary>
	/// Lowest alpha of the select circle pulse; the highest is 1.
	/// </summary>
	[Range(0,1)]
	public float minSelectAlpha;
	
	/// <summary>
	/// Rewritten every frame by UpdateAnimation.
	/// </summary>
	[HideInInspector]
	public float arrowOffset;
	
	private float arrowFloatProgression = 0;
	public float arrowFloatMaxDistance;
	public float arrowFloatStartDisance;
	public AnimationCurve arrowFloatCurve;
	public float arrowFloatSpeed;
	public GameObject crown;
	public GameObject loadingCrown;
	public LeagueNodeStars stars;
	public LeagueStarCost cost;

	#endregion

	#region Refrenece Nodes and Connectors

	//Dictates the adjoining nodes
	public NodeController nodeUp;
	public NodeController nodeDown;
	public NodeController nodeLeft;
	public NodeController nodeRight;

	//Dictates the Connectors that link the adjoining nodes
	public NodeConnector connectorUp;
	public NodeConnector connectorDown;
	public NodeConnector connectorLeft;
	public NodeConnector connectorRight;
	#endregion

	#region Visual members

	[System.Serializable]
	public class Graphics {
		public UISprite solidUp;
		public UISprite solidDown;
		public UISprite solidLeft;
		public UISprite solidRight;
		
		public UISprite dashedUp;
		public UISprite dashedDown;
		public UISprite dashedLeft;
		public UISprite dashedRight;
		
		public UISprite arrowUp;
		public UISprite arrowDown;
		public UISprite arrowLeft;
		public UISprite arrowRight;

		public UISprite circle;

		public UISprite fill;

		public UISprite circleSelected;

		public UISprite icon;

		public UISprite GetDash(NodeDirection direction) {
			switch (direction) {
				case NodeDirection.Up:
					return dashedUp;
				case NodeDirection.Down:
					return dashedDown;
				case NodeDirection.Left:
					return dashedLeft;
				case NodeDirection.Right:
					return dashedRight;
				default:
					return null;
			}
		}
		
		public UISprite GetSolid(NodeDirection direction) {
			switch (direction) {
				case NodeDirection.Up:
					return solidUp;
				case NodeDirection.Down:
					return solidDown;
				case NodeDirection.Left:
					return solidLeft;
				case NodeDirection.Right:
					return solidRight;
				default:
					return null;
			}
		}
		
		public UISprite GetArrow(NodeDirection direction) {
			switch (direction) {
				case NodeDirection.Up:
					return arrowUp;
				case NodeDirection.Down:
					return arrowDown;
				case NodeDirection.Left:
					return arrowLeft;
				case NodeDirection.Right:
					return arrowRight;
				default:
					return null;
			}
		}

		public void Reset() {
			solidDown.gameObject.SetActive(false);
			solidUp.gameObject.SetActive(false);
			solidLeft.gameObject.SetActive(false);
			solidRight.gameObject.SetActive(false);
			
			dashedDown.gameObject.SetActive(false);
			dashedUp.gameObject.SetActive(false);
			dashedLeft.gameObject.SetActive(false);
			dashedRight.gameObject.SetActive(false);
			arrowDown.gameObject.SetActive(false);
			arrowUp.gameObject.SetActive(false);
			arrowLeft.gameObject.SetActive(false);
			arrowRight.gameObject.SetActive(false);
			
			circle.gameObject.SetActive(true);
			circleSelected.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Reference to all visible graphics - THis is all that is needed to control
	/// the base graphics that will be shown in a league
	/// </summary>
	public Graphics graphics;

	#endregion

	#region Direction stuff
	public enum NodeDirection {
		Up = 0,
		Down = 1,
		Left = 2,
		Right = 3
		}

	#endregion

	#region League Placement
	//Column that the node shows up at in a league
	public int col;

	//The row that this node shows up at in a league
	public int row;

	//The Connection Sourcing Distance from the center of the node - D-O-N'T C-H-A-N-G-E  T-H-I-S &*#^%$^
	private static readonly float connectorRadius = 35; 

	//The scale a new node pulses up to
	private static readonly float newPulseScale = 1.2f;

	#endregion

	#region Renderable Stuff
	public UISprite ringSprite;
	#endregion

	#region Default node
	/// <summary>
	/// Indicates if this node is the default node to be used when a league is opened
	/// 
	/// A default node must exist and follows the boolean logic of true defaultNode.
	/// 
	/// It is possible to have no default node in a league though.
	/// </summary>
	public bool isDefaultNode;
	#endregion

	/// <summary>
	/// The lookup is cached, but a missing parent is searched again on every access because the
	/// cache test is null.
	/// </summary>
	private LeagueMapController _leagueMap;
	/// <summary>
	/// Gets the parent league map.
	/// </summary>
	/// <value>The league map.</value>
	public LeagueMapController leagueMap {
		get {
			if (_leagueMap == null) {
				_leagueMap = NGUITools.FindInParents<LeagueMapController>(gameObject);
			}
			return _leagueMap;
		}
	}

	/// <summary>
	/// Is this node selected within the current map
	/// </summary>
	/// <value><c>true</c> if is selected; otherwise, <c>false</c>.</value>
	public bool isSelected { get; private set; }

	// Use this for initialization
	void Awake ()
	{
		// Requires a NodeBehaviour on the same object; most members use it without a null check.
		nodeBehaviour = GetComponent<NodeBehaviour>();

		//set the controller
		nodeBehaviour.controller = this;
	}

	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateAnimation();
	}


	/// <summary>
	/// Gets a value indicating whether this <see cref="NodeController"/> is selectable.
	/// </summary>
	/// <value><c>true</c> if is selectable; otherwise, <c>false</c>.</value>
	public bool isSelectable {
		// Unlike the other members, this one tolerates a missing behaviour and reports not
		// selectable.
		get { return nodeBehaviour == null ? false : nodeBehaviour.isSelectable; }
	}

	public string id {
		get { return nodeBehaviour.id; }
	}

	/// <summary>
	/// Sets the details to show on the details controller
	/// </summary>
	/// <param name="detailsController">Details controller.</param>
	public void SetDetails(LeagueNodeDetailsController detailsController) {
		// Clears the text first so a behaviour that sets no description does not leave the
		// previous node's text.
		detailsController.SetTranslatedDescription(string.Empty);
		nodeBehaviour.SetDetails(detailsController);
	}

	void UpdateAnimation () {
		// Triangle wave: progression cycles 0 to 2 at twice arrowFloatSpeed, and p rises 0 to 1
		// then falls back. With speed 0.5 a full cycle takes 2 s; progression 1.5 gives p 0.5.
		arrowFloatProgression += Time.deltaTime * arrowFloatSpeed * 2;
		arrowFloatProgression %= 2;
		float p;
		
		if (arrowFloatProgression < 1) {
			p = arrowFloatProgression;
		} else {
			p = 1 - (arrowFloatProgression - 1.0f);
		}
		
		var easedValue = arrowFloatCurve.Evaluate(p);
		
		// The select circle's alpha pulses between minSelectAlpha and 1, and the arrow offset
		// between start and start plus max.
		selectCircle.alpha = Mathf.Lerp(minSelectAlpha, 1, easedValue);
		arrowOffset = arrowFloatStartDisance + (arrowFloatMaxDistance * easedValue);

		if (graphics.fill != null) {
			// Only new, unselected, reachable nodes pulse. An eased value of 0.5 gives scale 1.1.
			if (isNew && !isSelected && isSelectable)
				graphics.fill.transform.localScale = Vector3.one * Mathf.Lerp(1, newPulseScale, easedValue);
			else
				graphics.fill.transform.localScale = Vector3.one;
		}

	}

	/// <summary>
	/// Gets the normal direction vector based off of a Direction
	/// </summary>
	/// <returns>The direction vector.</returns>
	/// <param name="direction">Direction.</param>
	public static Vector3 getDirectionVector(NodeDirection direction) {
		switch (direction) {
		case NodeDirection.Up:
			return Vector3.up;
		case NodeDirection.Down:
			return Vector3.down;
		case NodeDirection.Left:
			return Vector3.left;
		case NodeDirection.Right:
			return Vector3.right;
		default:
			// Reached only by ints outside the four defined directions.
			throw new System.NotSupportedException ();
		}
	}

	/// <summary>
	/// Sets the display state of this node as selected
	/// </summary>
	public void SetSelected(bool selected, bool immediate = false) {
		ProfileManager.SetDefaultMapSelection (PlayState.current.activeLeague, this);
		isSelected = selected;

		//If we are now selecting the node, send ourselves the select event
		if (selected) {
			nodeBehaviour.Select ();
		}

		//If we are selecting a complete node, complete the node
		if (nodeBehaviour.isComplete) {
			// Completing here runs again on every selection of a complete node. NodeComplete
			// refreshes, then Refresh runs again below.
			NodeComplete();
		}

		Refresh();
	}

	private void RefreshMarkAsNew() {
		notAllowedTween.Hide(true);
		// The breadcrumb shows only on new nodes the player can reach.
		newBreadcrumb.gameObject.SetActive(isNew && isSelectable);
	}

	public void ShowLeaderboard() {
		nodeBehaviour.ShowLeaderboard();
	}

	public void ShowCrown(bool show) {
		// The crown also needs leaderboard support, and LeaderboardController.Instance must exist.
		crown.gameObject.SetActive(show && LeaderboardController.Instance.isSupported);
	}


	/// <summary>
	/// Returns the one direction whose neighbour was just unlocked. It gives null when there is
	/// none, or when two or more match, so ambiguous cases yield no direction.
	/// </summary>
	public NodeDirection? JustCompletedDirection() {
		NodeDirection? result = null;
		if (connectorLeft != null && connectorLeft.Target(this).justUnlocked) {
			if (result != null) { return null; } else result = NodeDirection.Left;
		}
		if (connectorRight != null && connectorRight.Target(this).justUnlocked) {
			if (result != null) { return null; } else result = NodeDirection.Right;
		}
		if (connectorUp != null && connectorUp.Target(this).justUnlocked) {
			if (result != null) { return null; } else result = NodeDirection.Up;
		}
		if (connectorDown != null && connectorDown.Target(this).justUnlocked) {
			if (result != null) { return null; } else result = NodeDirection.Down;
		}
		return result;
	}

	/// <summary>
	/// Refresh this instance nodes state
	/// </summary>
	public void Refresh ()
	{
		notAllowedTween.Hide(true);

		// Unused widgets are hidden before the behaviour refreshes, so the behaviour can still
		// show cost or stars afterwards.
		if (!nodeBehaviour.useStars) {
			stars.Show(false, true);
		}

		if (!nodeBehaviour.useStarCost) {
			cost.Show(false, true);
		}

		if (!nodeBehaviour.useLeaderboards) {
			ShowCrown(false);
		}

		nodeBehaviour.Refresh ();

		// Runs after the behaviour so unreachable nodes never show stars, cost or crown, whatever
		// the behaviour set.
		if (!isSelectable) {
			stars.Show (false, true);
		}
		if (!isSelectable) {
			cost.Show (false, true);			
		}
		if (!isSelectable) {
			ShowCrown(false);
		}

		//Update graphics, we only care about the arrows that it outputs - so display each based on availability
		graphics.arrowDown.gameObject.SetActive (isSelected && connectorDown != null && connectorDown.isTraversable);
		// Arrows appear only on the selected node, toward connectors whose two ends are both
		// selectable.
		graphics.arrowUp.gameObject.SetActive (isSelected && connectorUp != null && connectorUp.isTraversable);
		graphics.arrowLeft.gameObject.SetActive (isSelected && connectorLeft != null && connectorLeft.isTraversable);
		graphics.arrowRight.gameObject.SetActive (isSelected && connectorRight != null && connectorRight.isTraversable);

		graphics.circleSelected.gameObject.SetActive (isSelected);
		graphics.circle.color = isSelectable ? unlockedColour : lockedColour;
		graphics.icon.color = isSelectable ? iconUnlockedColour : iconLockedColour;
		if (graphics.fill != null)			
			graphics.fill.color = isSelectable ? unlockedColour : lockedColour;

		RefreshMarkAsNew();

		//Refresh the connectors
		if (connectorUp != null) {
			// Connectors refresh after this node's own state, since their lines are sprites owned
			// by the end nodes.
			connectorUp.Refresh();
		}

		if (connectorDown != null) {
			connectorDown.Refresh();
		}

		if (connectorLeft != null) {
			connectorLeft.Refresh();
		}

		if (connectorRight != null) {
			connectorRight.Refresh();
		}

		if (loadingCrown != null)
			loadingCrown.gameObject.SetActive (nodeBehaviour.isLoading);
	}

	/// <summary>
	/// Gets the position in space where a connector can connect to this node.
	/// </summary>
	/// <returns>The anchor position.</returns>
	/// <param name="direction">Direction to check for connector.</param>
	public Vector3 getAnchorPosition(NodeDirection direction) {
		// Anchor is 35 local units from the centre, mapped through this transform's scale and
		// rotation. Right gives local (35, 0, 0).
		return this.transform.TransformPoint(getDirectionVector(direction) * connectorRadius);
	}

	public void AnimateNotAllowed() {
		// Hiding first restarts the tween, so repeated taps replay it.
		notAllowedTween.Hide(true);
		notAllowedTween.Show(false);
	}

	/// <summary>
	/// Gets the inverse of the NodeDirection
	/// </summary>
	/// <returns>The inverse.</returns>
	/// <param name="direction">Direction.</param>
	public static NodeDirection GetInverse(NodeDirection direction) {
		switch (direction) {
		case NodeDirection.Up:
			return NodeDirection.Down;
		case NodeDirection.Down:
			return NodeDirection.Up;
		case NodeDirection.Left:
			return NodeDirection.Right;
		case NodeDirection.Right:
			return NodeDirection.Left;
		}

		// Only reached for values outside the four directions.
		throw new System.NotSupportedException ();
	}
	
	/// <summary>
	/// Returns the direction from this node to the other node to which it connects with a straight 
	/// line.
	/// 
	/// Returns null if the nodes do not have a straight-line connection
	/// </summary>
	/// <returns>The node connection point.</returns>
	/// <param name="other">Other.</param>
	public NodeDirection? getNodeConnectionPoint(NodeController other) {
		// Checked up, down, left, right. A node linked in two slots returns the first, and a null
		// other matches the first empty slot.
		if (other == nodeUp) {
			return NodeDirection.Up;
		}
		if (other == nodeDown) {
			return NodeDirection.Down;
		}
		if (other == nodeLeft) {
			return NodeDirection.Left;
		}
		if (other == nodeRight) {
			return NodeDirection.Right;
		}

		return null;
	}

	public NodeConnector GetConnector(NodeDirection direction) {
		switch (direction) {
			case NodeDirection.Up:
				return connectorUp;
			case NodeDirection.Down:
				return connectorDown;
			case NodeDirection.Left:
				return connectorLeft;
			case NodeDirection.Right:
				return connectorRight;
			default:
				return null;
		}
	}

	public void setIcon(string icon, int width, int height) {
		graphics.icon.gameObject.SetActive(true);
		graphics.icon.spriteName = icon;
		graphics.icon.width = width;
		graphics.icon.height = height;
	}

	/// <summary>
	/// Every linked neighbour gets SiblingComplete, including the one the player came from, in
	/// left, right, up, down order.
	/// </summary>
	private void NodeComplete() {
		if (connectorLeft != null) {
			connectorLeft.Complete(this);
		}
		if (connectorRight != null) {
			connectorRight.Complete(this);
		}
		if (connectorUp != null) {
			connectorUp.Complete(this);
		}
		if (connectorDown != null) {
			connectorDown.Complete(this);
		}

		Refresh ();
}


	/// <summary>
	/// Completion is checked after the behaviour acts, so a purchase or claim made in Activate
	/// completes neighbours in the same tap.
	/// </summary>
	public void Activate () {
		nodeBehaviour.Activate ();

		//If the node became instantly complete, complete it
		if (nodeBehaviour.isComplete) {
			NodeComplete();
		}
	}

	/// <summary>
	/// Always sets isNew. A null argument leaves justUnlocked as it was.
	/// </summary>
	public void MarkAsNew (bool? wasUnlocked = null)
	{
		isNew = true;
		if (wasUnlocked.HasValue)
			_justUnlocked = wasUnlocked.Value;
		RefreshMarkAsNew ();
	}

	public void SiblingComplete () {
		// The behaviour updates state first so the refresh draws the new unlock state.
		nodeBehaviour.SiblingComplete();
		Refresh();
	}

	public void HideIcon() {
		graphics.icon.gameObject.SetActive(false);
	}
}
