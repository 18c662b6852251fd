using System;
using UnityEngine;

/// <summary>
/// Plays the game's sound groups.
/// </summary>
public class AudioManager : MonoBehaviour {
	public enum SoundGroup {
		fx_boost,
		fx_coin_collect,
		ui_buy,
		ui_deny,
		ui_press,
	}

	public static AudioManager Instance { get; private set; }

	void Awake() {
		Instance = this;
	}

	void OnDestroy() {
		if (Instance == this)
			Instance = null;
	}

	public void PlaySoundGroup(SoundGroup group) {
		throw new NotImplementedException();
	}
}
