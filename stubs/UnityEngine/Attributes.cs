// Stand-in for the Unity engine: the script attributes; RequireComponent is honoured by AddComponent, SerializeField by Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Marker only: there is no editor.
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	// AddComponent adds these types first when the object lacks them.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		readonly Type[] types;

		public RequireComponent(Type requiredComponent)
		{
			types = new[] { requiredComponent };
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2)
		{
			types = new[] { requiredComponent, requiredComponent2 };
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
		{
			types = new[] { requiredComponent, requiredComponent2, requiredComponent3 };
		}

		internal IEnumerable<Type> Types()
		{
			return types;
		}
	}

	// A non-public field Instantiate copies like a public one.
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	// Marker only: hides a field in the inspector, which does not exist here.
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute
	{
		protected PropertyAttribute()
		{
		}
	}

	// Inspector limits of a number field; kept for reading, not enforced.
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min;
		public readonly float max;

		public RangeAttribute(float min, float max)
		{
			this.min = min;
			this.max = max;
		}
	}
}
