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

	/// <summary>
	/// True when the video service (Fyber) has a video ready.
	/// </summary>
	public bool CanShowRewardedVideo() {
		return MyFyberManager.instance != null && MyFyberManager.instance.videoReady;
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
		MyFyberManager.instance.PlayVideo(callback);
	}
}
