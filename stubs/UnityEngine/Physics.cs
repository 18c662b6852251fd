// Stand-in for the Unity engine: colliders, rigidbodies, trigger overlap tests and Physics.Raycast against sphere and box colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool enabledFlag = true;

		public bool isTrigger { get; set; }

		// A disabled collider sends no trigger messages and is not hit by rays.
		public bool enabled
		{
			get { return enabledFlag; }
			set { enabledFlag = value; }
		}

		// The Rigidbody on this object or the nearest ancestor, as Unity attaches it.
		internal Rigidbody AttachedRigidbody()
		{
			for (Transform t = transform; t != null; t = t.parentTransform)
			{
				Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
				if (rb != null) return rb;
			}
			return null;
		}

		internal bool Live()
		{
			return !destroyed && enabledFlag && gameObject.activeInHierarchy && (this is SphereCollider || this is BoxCollider);
		}

		// Closest point of this collider's volume to p (p itself when inside).
		internal virtual Vector3 ClosestPoint(Vector3 p)
		{
			return transform.position;
		}

		// Distance along the unit direction to the surface, or -1 on a miss or when the origin is inside.
		internal virtual float Cast(Vector3 origin, Vector3 dir)
		{
			return -1;
		}
	}

	public class SphereCollider : Collider
	{
		float radiusValue = 0.5f;

		public float radius
		{
			get { return radiusValue; }
			set { radiusValue = value; }
		}

		// The radius scaled by the largest axis of the world scale.
		internal float WorldRadius()
		{
			Vector3 s = transform.LossyScale();
			return radiusValue * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			Vector3 d = p - c;
			float r = WorldRadius();
			return d.magnitude <= r ? p : c + d.normalized * r;
		}

		internal override float Cast(Vector3 origin, Vector3 dir)
		{
			Vector3 oc = origin - transform.position;
			float r = WorldRadius();
			float c = Vector3.Dot(oc, oc) - r * r;
			if (c <= 0) return -1;
			float b = Vector3.Dot(oc, dir);
			float disc = b * b - c;
			if (disc < 0) return -1;
			float t = -b - (float)Math.Sqrt(disc);
			return t >= 0 ? t : -1;
		}
	}

	public class BoxCollider : Collider
	{
		Vector3 sizeValue = Vector3.one;

		// Local size, centred on the transform.
		public Vector3 size
		{
			get { return sizeValue; }
			set { sizeValue = value; }
		}

		internal Vector3 HalfExtents()
		{
			Vector3 s = transform.LossyScale();
			return new Vector3(Math.Abs(s.x * sizeValue.x) / 2, Math.Abs(s.y * sizeValue.y) / 2, Math.Abs(s.z * sizeValue.z) / 2);
		}

		internal Vector3 Axis(int i)
		{
			Quaternion r = transform.rotation;
			return i == 0 ? r * Vector3.right : i == 1 ? r * Vector3.up : r * Vector3.forward;
		}

		internal static float Get(Vector3 v, int i)
		{
			return i == 0 ? v.x : i == 1 ? v.y : v.z;
		}

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 c = transform.position, h = HalfExtents(), result = c;
			for (int i = 0; i < 3; i++)
			{
				float e = Get(h, i);
				float d = Math.Max(-e, Math.Min(e, Vector3.Dot(p - c, Axis(i))));
				result += Axis(i) * d;
			}
			return result;
		}

		// Slab test in the box's own axes.
		internal override float Cast(Vector3 origin, Vector3 dir)
		{
			Vector3 c = transform.position, h = HalfExtents();
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				float o = Vector3.Dot(origin - c, Axis(i)), d = Vector3.Dot(dir, Axis(i)), e = Get(h, i);
				if (Math.Abs(o) > e) inside = false;
				if (Math.Abs(d) < 1e-8f)
				{
					if (Math.Abs(o) > e) return -1;
					continue;
				}
				float t1 = (-e - o) / d, t2 = (e - o) / d;
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
			}
			if (inside || tMin > tMax || tMin < 0) return -1;
			return tMin;
		}
	}

	// Type only: mesh colliders take no part in the host's overlap tests or rays.
	public class MeshCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }

		// Radians per second about world axes; applied each fixed step like velocity.
		public Vector3 angularVelocity { get; set; }
	}

	// Type only: there is no collision solver, so tests call OnCollision* themselves.
	public class Collision
	{
	}

	public struct RaycastHit
	{
		Collider hitCollider;
		float hitDistance;

		internal RaycastHit(Collider collider, float distance)
		{
			hitCollider = collider;
			hitDistance = distance;
		}

		// Null after a miss.
		public Collider collider { get { return hitCollider; } }

		// 0 after a miss.
		public float distance { get { return hitDistance; } }
	}

	public static class Physics
	{
		static readonly HashSet<int> ignoredPairs = new HashSet<int>();

		// Nearest sphere or box collider on a layer in layerMask hit within maxDistance.
		// Colliders the ray starts inside are not hit, as in Unity.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = ray.direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Collider c in AllColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.Cast(ray.origin, dir);
				if (t >= 0 && t <= maxDistance && t < best)
				{
					best = t;
					hitInfo = new RaycastHit(c, t);
				}
			}
			return hitInfo.collider != null;
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2)
		{
			return ignoredPairs.Contains(PairKey(layer1, layer2));
		}

		// Unity's setter for the collision matrix; ignored layer pairs also raise no trigger messages here.
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (ignore) ignoredPairs.Add(PairKey(layer1, layer2));
			else ignoredPairs.Remove(PairKey(layer1, layer2));
		}

		static int PairKey(int a, int b)
		{
			return Math.Min(a, b) * 32 + Math.Max(a, b);
		}

		internal static void Clear()
		{
			ignoredPairs.Clear();
			contacts.Clear();
		}

		internal static List<Collider> AllColliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in Host.Objects())
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					if (col != null && col.Live()) found.Add(col);
				}
			return found;
		}

		// One fixed step: rigidbodies move by their velocity, then triggers are detected.
		internal static void Step(float dt)
		{
			foreach (GameObject go in Host.Objects())
			{
				if (!go.activeInHierarchy) continue;
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb == null) continue;
				Transform t = go.transform;
				t.position += rb.velocity * dt;
				Vector3 w = rb.angularVelocity;
				if (w.sqrMagnitude > 0)
					t.rotation = Quaternion.AngleAxis(w.magnitude * dt * 180f / Mathf.PI, w.normalized) * t.rotation;
			}
			DetectTriggers();
		}

		// Trigger pairs currently overlapping, to tell Enter from Stay and Exit.
		static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		// A pair raises trigger messages when one of them is a trigger and one has a Rigidbody.
		// A pair that ends because a collider was disabled, deactivated or destroyed gets no Exit.
		static void DetectTriggers()
		{
			List<Collider> all = AllColliders();
			Rigidbody[] bodies = all.ConvertAll(c => c.AttachedRigidbody()).ToArray();
			List<(Collider, Collider)> now = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					if ((bodies[i] == null && bodies[j] == null) || (bodies[i] != null && bodies[i] == bodies[j])) continue;
					if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
					if (Overlap(a, b)) now.Add((a, b));
				}
			HashSet<(Collider, Collider)> previous = new HashSet<(Collider, Collider)>(contacts);
			contacts.Clear();
			contacts.UnionWith(now);
			foreach (var pair in now)
				Notify(previous.Remove(pair) ? "OnTriggerStay" : "OnTriggerEnter", pair.Item1, pair.Item2);
			foreach (var pair in previous)
				if (pair.Item1.Live() && pair.Item2.Live()) Notify("OnTriggerExit", pair.Item1, pair.Item2);
		}

		// Each side's behaviours get the other collider; so does the attached Rigidbody's object.
		static void Notify(string message, Collider a, Collider b)
		{
			Send(message, a, b);
			Send(message, b, a);
		}

		static void Send(string message, Collider self, Collider other)
		{
			if (!self.Live()) return;
			self.gameObject.Deliver(message, other);
			Rigidbody rb = self.AttachedRigidbody();
			if (rb != null && rb.gameObject != self.gameObject) rb.gameObject.Deliver(message, other);
		}

		static bool Overlap(Collider a, Collider b)
		{
			SphereCollider sa = a as SphereCollider, sb = b as SphereCollider;
			if (sa != null && sb != null)
				return (sa.transform.position - sb.transform.position).magnitude <= sa.WorldRadius() + sb.WorldRadius();
			if (sa != null || sb != null)
			{
				SphereCollider s = sa ?? sb;
				Collider box = sa != null ? b : a;
				Vector3 c = s.transform.position;
				return (box.ClosestPoint(c) - c).magnitude <= s.WorldRadius();
			}
			return BoxesOverlap((BoxCollider)a, (BoxCollider)b);
		}

		// Separating axis test for two oriented boxes.
		static bool BoxesOverlap(BoxCollider a, BoxCollider b)
		{
			Vector3 ha = a.HalfExtents(), hb = b.HalfExtents();
			Vector3 d = b.transform.position - a.transform.position;
			List<Vector3> axes = new List<Vector3>();
			for (int i = 0; i < 3; i++)
			{
				axes.Add(a.Axis(i));
				axes.Add(b.Axis(i));
				for (int j = 0; j < 3; j++) axes.Add(Vector3.Cross(a.Axis(i), b.Axis(j)));
			}
			foreach (Vector3 axis in axes)
			{
				if (axis.sqrMagnitude < 1e-10f) continue;
				float ra = 0, rb = 0;
				for (int i = 0; i < 3; i++)
				{
					ra += BoxCollider.Get(ha, i) * Math.Abs(Vector3.Dot(a.Axis(i), axis));
					rb += BoxCollider.Get(hb, i) * Math.Abs(Vector3.Dot(b.Axis(i), axis));
				}
				if (Math.Abs(Vector3.Dot(d, axis)) > ra + rb) return false;
			}
			return true;
		}
	}
}
