using System;
using UnityEngine;

/// <summary>
/// The race's AI pacing (type of RaceController.aiRaceScript): how fast each AI racer aims to go.
/// An AI behind the player speeds up and one ahead slows down, so the pack stays near the player.
/// </summary>
[Serializable]
public class RaceAIScript
{
	/// <summary>
	/// Metres between the player and an AI racer at which it goes flat out or slowest.
	/// </summary>
	public float catchUpDistance = 100f;

	/// <summary>
	/// Skill normal for the racer in [-1, 1]: -1 slowest, 1 fastest, 0 in between.
	/// </summary>
	public float GetTargetNormal(Racer racer)
	{
		Racer player = RaceController.Instance.Player;
		if (player == null || player == racer)
		{
			return 0f;
		}

		float trackLength = Track.Instance.trackLength;
		float gap = (player.CurrentLap * trackLength + player.trackPointInfo.distance) - (racer.CurrentLap * trackLength + racer.trackPointInfo.distance);
		return Mathf.Clamp(gap / catchUpDistance, -1f, 1f);
	}
}
