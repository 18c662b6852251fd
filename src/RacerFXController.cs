using System;
using UnityEngine;

/// <summary>
/// The boost effects of a racer (type of Racer.fxController).
/// </summary>
public class RacerFXController : MonoBehaviour
{
	/// <summary>
	/// The boost trails; they emit only while a boost runs.
	/// </summary>
	public ParticleSystem[] boostParticles = new ParticleSystem[0];

	private Color boostColor = Color.white;

	public void ShowBoost()
	{
		foreach (ParticleSystem p in boostParticles)
		{
			p.enableEmission = true;
			p.Play();
		}
	}

	public void HideBoost()
	{
		foreach (ParticleSystem p in boostParticles)
		{
			p.enableEmission = false;
		}
	}

	public void SetBoostColor(Color c)
	{
		boostColor = c;
		SetBoostTime(0f);
	}

	/// <summary>
	/// Progress through the whole boost, 0 to 1. The trails fade out as the boost runs down.
	/// </summary>
	public void SetBoostTime(float normal)
	{
		foreach (ParticleSystem p in boostParticles)
		{
			p.startColor = new Color(boostColor.r, boostColor.g, boostColor.b, boostColor.a * (1f - normal));
		}
	}
}
