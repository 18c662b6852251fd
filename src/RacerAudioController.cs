using System;
using UnityEngine;

/// <summary>
/// The boost sounds of a racer (type of Racer.audioController).
/// </summary>
public class RacerAudioController : MonoBehaviour
{
	public AudioSource boostSource;

	/// <summary>
	/// One clip per boost stage, stage 1 first.
	/// </summary>
	public AudioClip[] boostStageClips = new AudioClip[0];

	/// <summary>
	/// Plays the sound of the boost stage just entered.
	/// </summary>
	public void SetBoostLevel(int stage, float lifetime)
	{
		if (stage >= 1 && stage <= boostStageClips.Length)
		{
			boostSource.PlayOneShot(boostStageClips[stage - 1]);
		}
	}
}
