using UnityEngine;

/// <summary>
/// Shows the profile picture of a social player: the UITexture on the same object is drawn only
/// while the player set has a picture on disk (PlayerData.avatarLocation).
/// </summary>
public class SocialAvatar : MonoBehaviour
{
	public void SetPlayerId(string playerId)
	{
		PlayerData data = GameSocialController.Instance != null && !string.IsNullOrEmpty(playerId) ? GameSocialController.Instance.GetPlayerData(playerId) : null;
		GetComponent<UITexture>().enabled = data != null && !string.IsNullOrEmpty(data.avatarLocation);
	}

	public void Clear()
	{
		GetComponent<UITexture>().enabled = false;
	}
}
