// Stand-in for the Unity engine: Component and Behaviour, the parts attached to a GameObject, with the lookup shortcuts.

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner == null ? null : owner.transform; } }

		// A component's name is its GameObject's name.
		public override string name
		{
			get { return owner == null ? base.name : owner.name; }
			set { if (owner == null) base.name = value; else owner.name = value; }
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return owner.GetComponents<T>();
		}

		// Depth first, this object included, inactive objects skipped; null when none.
		public T GetComponentInChildren<T>()
		{
			T[] found = owner.GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return owner.GetComponentsInChildren<T>();
		}

		// The Unity 4 shortcuts: null when the object has no such component.
		public Renderer renderer { get { return owner.GetComponent<Renderer>(); } }

		public Collider collider { get { return owner.GetComponent<Collider>(); } }

		public Rigidbody rigidbody { get { return owner.GetComponent<Rigidbody>(); } }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		// Non-virtual. On a MonoBehaviour, false calls OnDisable and stops Update (coroutines go on);
		// true calls OnEnable, or waits for activation when the object is inactive.
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb == null || mb.destroyed) return;
				if (value && mb.awoken && gameObject.activeInHierarchy) Host.Awaken(mb);
				if (!value) Host.Disable(mb);
			}
		}
	}
}
