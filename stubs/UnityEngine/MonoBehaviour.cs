// Stand-in for the Unity engine: MonoBehaviour, the base of the scripts; keeps their lifecycle state and starts their coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[System.NonSerialized] internal bool awoken;
		[System.NonSerialized] internal bool started;
		// True between OnEnable and OnDisable: the behaviour gets Update and LateUpdate.
		[System.NonSerialized] internal bool live;
		[System.NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		// The first step runs now, up to the first yield. Fails (null) when the object is inactive.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Begin(routine, null);
		}

		// Starts a private or public IEnumerator method by name; only these can be stopped by name.
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Messages.FindCoroutine(GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Begin((IEnumerator)m.Invoke(this, null), methodName);
		}

		Coroutine Begin(IEnumerator routine, string methodName)
		{
			if (routine == null) throw new System.ArgumentNullException("routine");
			if (destroyed || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine, methodName);
			coroutines.Add(co);
			co.Advance();
			return co;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.methodName == methodName) co.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
				co.Stop();
		}

		// Invoke is not part of this host (the game never calls it), so no invocation can be pending here.
		public void CancelInvoke()
		{
		}
	}
}
