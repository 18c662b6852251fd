/*
 * Forwards collision callbacks from this object to another object by message name. Each event
 * calls a configurable method on target through SendMessage, passing the Collision.
 */
using UnityEngine;

public class ColliderEventPass : MonoBehaviour
{
	public GameObject target;
	public string collisionEnterHandler = "OnCollisionEnter";
	public string collisionExitHandler = "OnCollisionExit";
	public string collisionStayHandler = "OnCollisionStay";

	void OnCollisionEnter(Collision collision)
	{
		PassEvent(collisionEnterHandler, collision);
	}
	
	void OnCollisionExit(Collision collision)
	{
		PassEvent(collisionExitHandler, collision);
	}
	
	void OnCollisionStay(Collision collision)
	{
		PassEvent(collisionStayHandler, collision);
	}
	
	void PassEvent(string handler, Collision collision)
	{
		// A missing target or empty handler name turns that event off; no receiver on target is
		// not an error.
		if (target != null && !string.IsNullOrEmpty(handler))
		{
			target.SendMessage(handler, collision, SendMessageOptions.DontRequireReceiver);
		}
	}
}
