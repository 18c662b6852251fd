/*
 * Social service that never signs in: isWorking starts false and nothing here changes it. As a
 * result, Authenticate always raises onAuthenticationFail, isAuthenticated stays false,
 * getPlayerInfo returns null and PlayerId is the fixed string "Player".
 */
using UnityEngine;
using P31RestKit;
using Prime31;

public class SocialServiceEditor : IGameSocialService {

	// Events denoting service-specific authentication state
	public event System.Action onAuthenticationSuccess;
	public event System.Action<string> onAuthenticationFail;
	public event System.Action onPlayerDataLoaded;

	bool isWorking = false;
	bool authed = false;

	public void Sync () {
	}
	
	public PlayerData getPlayerInfo (string playerId) {
		return null;
	}
	
	public void Enable () {
	}

	public void Disable () {
	}

	public bool isAuthenticated {
		get { return authed; }
	}

	/// <summary>
	/// The success branch, which sets authed and raises onAuthenticationSuccess, runs only when
	/// isWorking is true.
	/// </summary>
	public void Authenticate () {
		if (isWorking) {
			authed = true;
			if (onAuthenticationSuccess != null) onAuthenticationSuccess();
		} else {
			if (onAuthenticationFail != null) onAuthenticationFail("Not enabled in the editor");
		}
	}

	public string PlayerId { get { return "Player"; } }
	
	public void unlockAchievement(Achievement achievement) {
	}

	public void showAchievements() {
	}
}
