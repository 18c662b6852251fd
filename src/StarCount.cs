/*
 * Displays the active league's star total on a ticker, as "total/max" when showMax is set, and
 * rebuilds the format whenever showMax is toggled at runtime.
 */
using UnityEngine;

public class StarCount : MonoBehaviour {
	public ValueTicker count;
	public bool showMax;
	private bool _showMax;
	// Use this for initialization
	void Start () {
	}

	void Awake () {
		_showMax = showMax;
	}
	
	// Update is called once per frame
	void Update () {
		// Awake stores the starting flag, so Refresh runs here only after a later change.
		if (_showMax != showMax) {
			_showMax = showMax;
			Refresh ();
		}
	}

	public void Refresh() {
		if (showMax) {
			count.format = "0/";
			count.format += ProfileManager.GetStarMax (PlayState.current.activeLeague);
		} else {
			count.format = "0";
		}

		count.SetData(count.startValue, ProfileManager.GetStarTotal(PlayState.current.activeLeague), false);
	}
}
