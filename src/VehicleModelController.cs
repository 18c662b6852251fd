using System;
using UnityEngine;

/// <summary>
/// The model of a plane, in a race or in the hangar; holds the effect hardpoints.
/// </summary>
public class VehicleModelController : MonoBehaviour
{
	public Vehicle vehicle;

	public T GetHardpoint<T>(FXHardpoint.ID id) where T : Component
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Sets the model up for the hangar carousel, right after it is made.
	/// </summary>
	public void SetHangerContext()
	{
		throw new NotImplementedException();
	}
}
