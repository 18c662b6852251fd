/*
 * Boost audio component whose PlayBoost only writes the requested time to the log.
 */
using UnityEngine;

public class BoostAudioController : MonoBehaviour {
	void Start () {
	
	}

	public void PlayBoost(float time) {
		Debug.Log("Playing boost for " + time);
	}
}
