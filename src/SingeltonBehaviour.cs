using UnityEngine;

/// <summary>
/// Base of behaviours with one shared instance. The instance is found in the scene on first use,
/// or made on a new object when there is none. Init is left to the subclass, which runs it once
/// when it first needs its data.
/// </summary>
public abstract class SingeltonBehaviour<T> : MonoBehaviour where T : SingeltonBehaviour<T>
{
	static T _instance;

	protected static T instance
	{
		get
		{
			// A destroyed instance compares equal to null, so it is looked up again.
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
				if (_instance == null)
				{
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	public abstract void Init();
}
