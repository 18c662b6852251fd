using System;
using UnityEngine;

/// <summary>
/// The race's AI pacing (type of RaceController.aiRaceScript): how fast each AI racer aims to go.
/// </summary>
public class RaceAIScript
{
	/// <summary>
	/// Skill normal for the racer in [-1, 1]: -1 slowest, 1 fastest, 0 in between.
	/// </summary>
	public float GetTargetNormal(Racer racer)
	{
		throw new NotImplementedException();
	}
}
