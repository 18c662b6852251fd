using System;
using System.Collections.Generic;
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

	/// <summary>
	/// The groups played, in order.
	/// </summary>
	public readonly List<SoundGroup> played = new List<SoundGroup>();

	void Awake() {
		Instance = this;
	}

	void OnDestroy() {
		if (Instance == this)
			Instance = null;
	}

	/// <summary>
	/// Nothing plays while sound effects are off in the options.
	/// </summary>
	public void PlaySoundGroup(SoundGroup group) {
		if (!OptionsManager.GetSoundFX())
			return;
		played.Add(group);
		Debug.Log("Playing sound group " + group);
	}
}
