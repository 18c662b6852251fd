using System;
using UnityEngine;

/// <summary>
/// The boost effects of a racer (type of Racer.fxController).
/// </summary>
public class RacerFXController : MonoBehaviour
{
	public void ShowBoost()
	{
		throw new NotImplementedException();
	}

	public void HideBoost()
	{
		throw new NotImplementedException();
	}

	public void SetBoostColor(Color c)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Progress through the whole boost, 0 to 1.
	/// </summary>
	public void SetBoostTime(float normal)
	{
		throw new NotImplementedException();
	}
}
