/*
 * Forwards trigger callbacks from this object to another object by message name. Each event calls
 * a configurable method on target through SendMessage, passing the other Collider.
 */
using UnityEngine;

public class TriggerEventPass : MonoBehaviour
{
	public GameObject target;
	public string triggerEnterHandler = "OnTriggerEnter";
	public string triggerExitHandler = "OnTriggerExit";
	public string triggerStayHandler = "OnTriggerStay";


	void OnTriggerEnter(Collider collider)
	{
		PassEvent(triggerEnterHandler, collider);
	}
	
	void OnTriggerExit(Collider collider)
	{
		PassEvent(triggerExitHandler, collider);
	}
	
	void OnTriggerStay(Collider collider)
	{
		PassEvent(triggerStayHandler, collider);
	}
	
	void PassEvent(string handler, Collider collider)
	{
		// A missing target or empty handler name turns that event off; no receiver on target is
		// not an error.
		if (target != null && !string.IsNullOrEmpty(handler))
		{
			target.SendMessage(handler, collider, SendMessageOptions.DontRequireReceiver);
		}
	}
}
