using UnityEngine;

/// <summary>
/// Marks a point on a vehicle model where effects attach. VehicleModelController.GetHardpoint
/// finds them by ID.
/// </summary>
public class FXHardpoint : MonoBehaviour {
	public enum ID {
		AbilityTurbo,
	}

	public ID id;
}
