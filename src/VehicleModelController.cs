using System;
using UnityEngine;

/// <summary>
/// The model of a plane, in a race or in the hangar; holds the effect hardpoints.
/// </summary>
public class VehicleModelController : MonoBehaviour
{
	public Vehicle vehicle;

	/// <summary>
	/// The component T on the first hardpoint below the model with the given ID, or null when the
	/// model has none.
	/// </summary>
	public T GetHardpoint<T>(FXHardpoint.ID id) where T : Component
	{
		foreach (FXHardpoint hardpoint in GetComponentsInChildren<FXHardpoint>())
		{
			if (hardpoint.id == id)
			{
				return hardpoint.GetComponent<T>();
			}
		}
		return null;
	}

	/// <summary>
	/// Sets the model up for the hangar carousel, right after it is made: it gets the hangar
	/// behaviour the carousel reads.
	/// </summary>
	public void SetHangerContext()
	{
		if (GetComponent<VehicleHangerController>() == null)
			gameObject.AddComponent<VehicleHangerController>();
	}
}
