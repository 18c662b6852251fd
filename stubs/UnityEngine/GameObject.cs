// Stand-in for the Unity engine: GameObject, a node of the scene holding components; activation runs Awake/OnEnable/OnDisable.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform ownTransform;
		bool selfActive = true;
		internal bool keepOnLoad;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			Attach(ownTransform);
			Host.Register(this);
		}

		public Transform transform { get { return ownTransform; } }

		public GameObject gameObject { get { return this; } }

		public int layer { get; set; }

		public bool activeSelf { get { return selfActive; } }

		// False when this object or any ancestor is inactive.
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				for (Transform t = ownTransform; t != null; t = t.parentTransform)
					if (!t.gameObject.selfActive) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (selfActive == value || destroyed) return;
			bool was = activeInHierarchy;
			selfActive = value;
			bool now = activeInHierarchy;
			if (was == now) return;
			if (now) Activate(); else Deactivate();
		}

		// Runs Awake (once) then OnEnable per behaviour, then the same for active children.
		internal void Activate()
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && activeInHierarchy) Host.Awaken(mb);
			}
			foreach (Transform child in ownTransform.children.ToArray())
				if (child.gameObject.selfActive && activeInHierarchy) child.gameObject.Activate();
		}

		// Runs OnDisable on enabled behaviours and stops every coroutine of this object and its children.
		internal void Deactivate()
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				mb.StopAllCoroutines();
				Host.Disable(mb);
			}
			foreach (Transform child in ownTransform.children.ToArray())
				if (child.gameObject.selfActive) child.gameObject.Deactivate();
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Adds the RequireComponent types first; on an active object Awake then OnEnable run before this returns.
		public Component AddComponent(Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
				throw new ArgumentException("AddComponent needs a concrete Component type, got " + type);
			if (type == typeof(Transform)) return ownTransform;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in req.Types())
					if (needed != null && !needed.IsAbstract && typeof(Component).IsAssignableFrom(needed) && Find(needed) == null)
						AddComponent(needed);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && activeInHierarchy) Host.Awaken(mb);
			return c;
		}

		internal Component Find(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		// Works on inactive objects too; subclasses match.
		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			Collect(found, false);
			return found.ToArray();
		}

		// Depth first, this object included, inactive objects skipped.
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(found, true);
			return found.ToArray();
		}

		internal void Collect<T>(List<T> found, bool children)
		{
			if (children && !activeInHierarchy) return;
			foreach (Component c in components)
				if (c is T && !c.destroyed) found.Add((T)(object)c);
			if (!children) return;
			foreach (Transform child in ownTransform.children)
				child.gameObject.Collect(found, true);
		}

		// Calls the named method on every MonoBehaviour of this object, at any access level, with 0 or 1 parameter.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// As SendMessage, on this object and every active descendant.
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Broadcast(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		bool Broadcast(string methodName, object value)
		{
			bool received = Deliver(methodName, value);
			foreach (Transform child in ownTransform.children.ToArray())
				received |= child.gameObject.Broadcast(methodName, value);
			return received;
		}

		internal bool Deliver(string methodName, object value)
		{
			if (!activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && activeInHierarchy)
					received |= Messages.Send(mb, methodName, value);
			}
			return received;
		}
	}
}
