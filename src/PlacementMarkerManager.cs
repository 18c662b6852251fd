using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Race HUD part that marks each racer's place in the race: one marker label per registered racer,
/// made from markerPrefab below this object, showing the racer's position. A racer's marker goes
/// when the racer is destroyed.
/// </summary>
public class PlacementMarkerManager : MonoBehaviour
{
	public ControlLabel markerPrefab;

	private readonly Dictionary<Racer, ControlLabel> markers = new Dictionary<Racer, ControlLabel>();

	public void AttachMarker(Racer racer)
	{
		if (markers.ContainsKey(racer))
			return;
		ControlLabel marker = Instantiate(markerPrefab) as ControlLabel;
		marker.transform.parent = transform;
		marker.gameObject.SetActive(true);
		markers[racer] = marker;
	}

	void LateUpdate()
	{
		foreach (Racer racer in new List<Racer>(markers.Keys))
		{
			if (racer == null)
			{
				Destroy(markers[racer].gameObject);
				markers.Remove(racer);
			}
			else
			{
				markers[racer].text = racer.PositionInRace.ToString();
			}
		}
	}
}
