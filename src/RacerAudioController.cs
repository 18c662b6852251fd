using System;
using UnityEngine;

/// <summary>
/// The engine and boost sounds of a racer (type of Racer.audioController).
/// </summary>
public class RacerAudioController : MonoBehaviour
{
	public void SetBoostLevel(int stage, float lifetime)
	{
		throw new NotImplementedException();
	}
}
