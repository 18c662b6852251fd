/*
 * One position in the carousel ring. Attach reparents a vehicle model under the slot transform
 * with an identity local pose and keeps it as controller, which PlaneCarrossel queries for the
 * slot's vehicle.
 */
using UnityEngine;

public class PlaneCarrosselSlot : MonoBehaviour
{	
	public Transform slot;
	public VehicleModelController controller;
	public TweenToggle showTween;

	public void Attach(VehicleModelController modelController)
	{
		modelController.transform.parent = slot.transform;
		modelController.transform.localRotation = Quaternion.identity;
		modelController.transform.localScale = Vector3.one;
		modelController.transform.localPosition = Vector3.zero;
		controller = modelController;
	}

	void Start()
	{

	}
}
