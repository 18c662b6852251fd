using System;
using UnityEngine;

/// <summary>
/// Pool of race object instances (type of RaceController.instanceGroup). Spawn reuses a recycled
/// instance of the prefab when there is one, sending it an OnSpawn message.
/// </summary>
public class RaceInstanceGroup : MonoBehaviour
{
	public GameObject Spawn(GameObject prefab)
	{
		throw new NotImplementedException();
	}

	public void Recycle(GameObject go)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Recycles go after delaySeconds.
	/// </summary>
	public void Recycle(GameObject go, float delaySeconds)
	{
		throw new NotImplementedException();
	}
}
