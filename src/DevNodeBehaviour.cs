/*
 * Map node with hand-set state and no game logic. isSelectable and isComplete return the two
 * inspector flags directly. Every other hook does nothing, and stars, star cost, leaderboards and
 * loading are all reported as off.
 */
using UnityEngine;

public class DevNodeBehaviour : NodeBehaviour
{
	public bool selectable;
	public bool complete;

	public override bool useLeaderboards{
		get { return false; }
	}

	void Start(){

	}

	void Update(){
	
	}

	public override bool isSelectable{
		get{
			return selectable;
		}
	}

	public override void Regenerate (NodeController controller){
		// nop
	}

	public override string id{
		get{
			return "DevNodeBehaviour";
		}
	}

	public override void Refresh(){
		// nop
	}

	public override void SiblingComplete(){
		// nop
	}

	public override void Activate (){
		// nop
	}

	public override void SetDetails (LeagueNodeDetailsController detailsController){
		// nop
	}

	public override bool useStars{
		get { return false; }
	}

	public override bool useStarCost{
		get { return false; }
	}

	public override bool isComplete{
		get { return complete; }
	}

	public override bool isLoading{
		get {
			return false;
		}
	}
}
