using System;
using UnityEngine;

/// <summary>
/// Rewarded video ads for the game's own flows, through Fyber (MyFyberManager), the video service
/// ChartboostController.ShowInterstital also plays through.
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
		if (MyFyberManager.instance != null)
			MyFyberManager.instance.RequestVideoAd();
	}

	/// <summary>
	/// The callback gets true when the video was watched.
	/// </summary>
	public void ShowRewardedVideo(Action<bool> callback) {
		// Fyber drops the callback when no video is ready, so that caller is answered here.
		if (!CanShowRewardedVideo()) {
			CacheVideo();
			callback(false);
			return;
		}
		MyFyberManager.instance.PlayVideo(callback);
	}
}
