using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of race object instances (type of RaceController.instanceGroup). Spawn reuses a recycled
/// instance of the prefab when there is one, sending it an OnSpawn message.
/// </summary>
public class RaceInstanceGroup : MonoBehaviour
{
	private Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
	private Dictionary<GameObject, List<GameObject>> recycled = new Dictionary<GameObject, List<GameObject>>();

	public GameObject Spawn(GameObject prefab)
	{
		List<GameObject> free;
		if (recycled.TryGetValue(prefab, out free) && free.Count > 0)
		{
			GameObject reused = free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
			reused.SetActive(true);
			reused.SendMessage("OnSpawn", null, SendMessageOptions.DontRequireReceiver);
			return reused;
		}

		GameObject instance = (GameObject)Instantiate(prefab);
		instance.SetActive(true);
		prefabOf[instance] = prefab;
		return instance;
	}

	/// <summary>
	/// Puts go away for a later Spawn of its prefab. An object the pool did not spawn is destroyed.
	/// </summary>
	public void Recycle(GameObject go)
	{
		GameObject prefab;
		if (!prefabOf.TryGetValue(go, out prefab))
		{
			Destroy(go);
			return;
		}

		go.SetActive(false);
		go.transform.parent = transform;
		if (!recycled.ContainsKey(prefab))
		{
			recycled[prefab] = new List<GameObject>();
		}
		if (!recycled[prefab].Contains(go))
		{
			recycled[prefab].Add(go);
		}
	}

	/// <summary>
	/// Recycles go after delaySeconds.
	/// </summary>
	public void Recycle(GameObject go, float delaySeconds)
	{
		StartCoroutine(RecycleAfter(go, delaySeconds));
	}

	private IEnumerator RecycleAfter(GameObject go, float delaySeconds)
	{
		yield return new WaitForSeconds(delaySeconds);
		Recycle(go);
	}
}
