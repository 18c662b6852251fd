/*
 * Shows the active league title and event track name, refreshed whenever its menu opens; clicking
 * does nothing.
 */
using UnityEngine;

public class LandingPlayButton : MonoBehaviour
{
	public ControlLabel leagueName;
	public ControlLabel eventName;

	void Start(){

	}

	void Refresh(){
		leagueName.text = PlayState.current.activeLeague.title;
		eventName.text = PlayState.current.activeEvent.track.name;
	}

	void OnMenuOpen(){
		Refresh();
	}

	public void OnClick(){

	}
}
