// Stand-in for the Unity engine: finds messages (Awake, Update, SendMessage names, ...) by name at any access level and calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		// The methods of that name with 0 or 1 parameter on the most-derived class that declares any,
		// walking base classes (GetMethod alone misses private methods of base classes).
		static MethodInfo[] Find(Type type, string name)
		{
			MethodInfo[] found;
			if (cache.TryGetValue((type, name), out found)) return found;
			found = new MethodInfo[0];
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				List<MethodInfo> level = new List<MethodInfo>();
				foreach (MethodInfo m in t.GetMethods(Declared))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) level.Add(m);
				if (level.Count > 0)
				{
					found = level.ToArray();
					break;
				}
			}
			cache[(type, name)] = found;
			return found;
		}

		internal static MethodInfo FindCoroutine(Type type, string name)
		{
			foreach (MethodInfo m in Find(type, name))
				if (m.GetParameters().Length == 0 && typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) return m;
			return null;
		}

		// A value picks the one-parameter overload it fits, else the parameterless one; null prefers parameterless.
		static MethodInfo Pick(MethodInfo[] methods, object arg)
		{
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) none = m;
				else
				{
					Type pt = ps[0].ParameterType;
					bool fits = arg == null ? !pt.IsValueType || Nullable.GetUnderlyingType(pt) != null : pt.IsInstanceOfType(arg);
					if (fits) one = m;
				}
			}
			return arg != null ? (one ?? none) : (none ?? one);
		}

		// Calls the message on mb; true when mb has it. A returned IEnumerator runs as a coroutine (e.g. IEnumerator Start).
		// An exception is reported to Host.Exceptions and logged, and the frame goes on, as in Unity.
		internal static bool Send(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = Pick(Find(mb.GetType(), name), arg);
			if (m == null) return false;
			object result;
			try
			{
				result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Host.ReportException(e.InnerException ?? e);
				return true;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
			return true;
		}
	}
}
