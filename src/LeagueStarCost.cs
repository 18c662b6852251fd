/*
 * Displays a star cost number and shows or hides itself through the TweenToggle on the same
 * object.
 */
using UnityEngine;

public class LeagueStarCost : MonoBehaviour
{
	public ControlLabel value;

	void Start(){
	
	}


	public void SetCost(int cost){
		value.text = cost.ToString();
	}

	public void Show(bool show, bool immediate = false){
		if(show){
			GetComponent<TweenToggle>().Show(immediate);
		}
		else{
			GetComponent<TweenToggle>().Hide(immediate);
		}
	}
}
