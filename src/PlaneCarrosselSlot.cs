using UnityEngine;

public class PlaneCarrosselSlot : MonoBehaviour
{	
	public Transform slot;
	public VehicleModelController controller;
	public TweenToggle showTween;

	/// <summary>
	/// Reparents the model under the slot with identity local transform, so it takes the slot's
	/// angle on the ring.
	/// </summary>
	public void Attach(VehicleModelController vehicle)
	{
		vehicle.transform.parent = slot.transform;
		vehicle.transform.localRotation = Quaternion.identity;
		vehicle.transform.localScale = Vector3.one;
		vehicle.transform.localPosition = Vector3.zero;
		this.controller = vehicle;
	}

	void Start()
	{

	}
}
