using System;
using UnityEngine;

/// <summary>
/// A mine left on the track by the shock ability.
/// </summary>
public class ShockMine : MonoBehaviour
{
	public void Detonate()
	{
		throw new NotImplementedException();
	}
}
