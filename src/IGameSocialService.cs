using System;

/// <summary>
/// A sign-in and achievements service, as GameSocialController uses it.
/// </summary>
public interface IGameSocialService {
	event Action onAuthenticationSuccess;
	event Action<string> onAuthenticationFail;
	event Action onPlayerDataLoaded;

	bool isAuthenticated { get; }
	string PlayerId { get; }

	void Enable();
	void Disable();
	void Authenticate();
	void Sync();
	/// <summary>
	/// Returns null for an unknown player.
	/// </summary>
	PlayerData getPlayerInfo(string playerId);
	void unlockAchievement(Achievement achievement);
	void showAchievements();
}
