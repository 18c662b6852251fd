using System;
using UnityEngine;

/// <summary>
/// A group of planes offered together in the hangar.
/// </summary>
[Serializable]
public class VehicleClass
{
	public Vehicle[] vehicles;
	public Vehicle defaultVehicle;
	public bool unlocked;
}
