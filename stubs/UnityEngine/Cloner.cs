// Stand-in for the Unity engine: Instantiate, which copies a GameObject tree with its serialised component fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original)
		{
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			if (go == null) go = comp.gameObject;
			// Build the tree first, then copy fields with references into the tree remapped, then wake it up.
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Build(go, map);
			root.name = go.name + "(Clone)";
			root.transform.localPosition = go.transform.position;
			root.transform.localRotation = go.transform.rotation;
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			if (root.activeInHierarchy) root.Activate();
			return map[original];
		}

		static GameObject Build(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.layer = source.layer;
			if (!source.activeSelf) copy.SetActive(false);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = Build(child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		// Copies the fields Unity serialises: on script classes public or [SerializeField] fields that are not
		// [NonSerialized], static, const or readonly; on the engine's own classes every field not [NonSerialized].
		internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly && t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsLiteral) continue;
					if (!engine && (f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) continue;
					if (engine && f.IsInitOnly) continue;
					f.SetValue(target, Copy(f.GetValue(source), map, 0));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (Nullable.GetUnderlyingType(t) != null || typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
			// Jagged arrays and lists of arrays or lists pass here, unlike Unity, which does not
			// serialise nested collections and so leaves such fields at their defaults in a clone.
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsGenericType) return false;
			if (t.IsValueType) return true;
			return t.IsDefined(typeof(SerializableAttribute), false) || IsEngineValueClass(t);
		}

		// Engine classes copied by value, such as AnimationCurve and Gradient.
		static bool IsEngineValueClass(Type t)
		{
			return t.Assembly == typeof(Object).Assembly && t.Namespace == "UnityEngine" && !typeof(Object).IsAssignableFrom(t);
		}

		// Objects in the cloned tree become their clones; other Objects (assets, outside objects) are kept.
		static object Copy(object value, Dictionary<Object, Object> map, int depth)
		{
			// A null field stays null in this stub; Unity's serialiser gives a null field of a
			// serialisable class type a new default instance in the copy.
			if (value == null) return null;
			Object obj = value as Object;
			if (obj != null)
			{
				Object mapped;
				return map != null && map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || depth > 10) return depth > 10 ? null : value;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) copy.Add(Copy(item, map, depth + 1));
				return copy;
			}
			if (t.IsValueType && (!t.IsDefined(typeof(SerializableAttribute), false) || IsEngineValueClass(t))) return value;
			// The copy keeps the value's runtime type, unlike Unity, which serialises a plain
			// field by its declared type, so a subclass instance comes back there as the base
			// class.
			object result = t.IsValueType || t.GetConstructor(Declared & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) == null
				? RuntimeHelpers.GetUninitializedObject(t)
				: Activator.CreateInstance(t, true);
			bool all = IsEngineValueClass(t);
			for (Type level = t; level != null && level != typeof(object) && level != typeof(ValueType); level = level.BaseType)
				foreach (FieldInfo f in level.GetFields(Declared))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsLiteral) continue;
					if (!all && (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false) || !Serializable(f.FieldType))) continue;
					f.SetValue(result, Copy(f.GetValue(value), map, depth + 1));
				}
			return result;
		}
	}
}
