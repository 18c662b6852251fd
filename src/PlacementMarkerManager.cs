using System;
using UnityEngine;

/// <summary>
/// Race HUD part that marks each racer's place in the race.
/// </summary>
public class PlacementMarkerManager : MonoBehaviour
{
	public void AttachMarker(Racer racer)
	{
		throw new NotImplementedException();
	}
}
