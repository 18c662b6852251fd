using System;
using UnityEngine;

/// <summary>
/// Rewarded video ads for the game's own flows.
/// </summary>
public class AdController : MonoBehaviour {
	public static AdController Instance { get; private set; }

	void Awake() {
		Instance = this;
	}

	void OnDestroy() {
		if (Instance == this)
			Instance = null;
	}

	public bool CanShowRewardedVideo() {
		throw new NotImplementedException();
	}

	/// <summary>
	/// Requests a video, so a later check can offer it.
	/// </summary>
	public void CacheVideo() {
		throw new NotImplementedException();
	}

	/// <summary>
	/// The callback gets true when the video was watched.
	/// </summary>
	public void ShowRewardedVideo(Action<bool> callback) {
		throw new NotImplementedException();
	}
}
