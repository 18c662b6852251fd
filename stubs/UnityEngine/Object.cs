// Stand-in for the Unity engine: Object, the base of everything the host owns (name, lifetime, Destroy, Instantiate, FindObjectOfType).
using System;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		// Set once the host has really destroyed the object; from then on it compares equal to null.
		internal bool destroyed;
		internal bool destroyQueued;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// A destroyed Object equals null, as in Unity; otherwise objects compare by identity.
		static bool IsAlive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = IsAlive(a), aliveB = IsAlive(b);
			if (!aliveA || !aliveB) return aliveA == aliveB;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return IsAlive(o);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// Deferred: the object goes at the end of the current frame (Host.Step), and stays usable until then.
		public static void Destroy(Object obj)
		{
			if (!IsAlive(obj) || obj.destroyQueued) return;
			obj.destroyQueued = true;
			Host.QueueDestroy(obj);
		}

		// Destroys at once: OnDisable/OnDestroy run before this returns. Works on assets too.
		public static void DestroyImmediate(Object obj)
		{
			if (!IsAlive(obj)) return;
			Host.DestroyNow(obj);
		}

		// Marks the root of the object to survive Host.LoadScene().
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject;
			if (obj is Component) go = ((Component)obj).gameObject;
			if (go == null) return;
			go.transform.Root().gameObject.keepOnLoad = true;
		}

		// Clones a GameObject tree (or the tree of a component, returning the clone's matching component) or an asset.
		public static Object Instantiate(Object original)
		{
			if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.Clone(original);
		}

		// The first instance on an active GameObject, in creation order, or null.
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Host.Objects())
			{
				if (!go.activeInHierarchy) continue;
				if (go is T) return (T)(Object)go;
				foreach (Component c in go.components)
					if (c is T && !c.destroyed) return (T)(Object)c;
			}
			return null;
		}

		// Makes a copy of an asset; GameObjects and components are cloned by Cloner instead.
		internal virtual Object CloneAsset()
		{
			Object copy = (Object)Activator.CreateInstance(GetType(), true);
			Cloner.CopyFields(this, copy, null);
			return copy;
		}
	}
}
