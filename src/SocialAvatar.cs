using System;
using UnityEngine;

/// <summary>
/// Shows the profile picture of a social player.
/// </summary>
public class SocialAvatar : MonoBehaviour
{
	public void SetPlayerId(string playerId)
	{
		throw new NotImplementedException();
	}

	public void Clear()
	{
		throw new NotImplementedException();
	}
}
