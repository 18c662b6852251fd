// Stand-in for NGUI's EventDelegate: calls a parameterless method of the target by name (public or not), via reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	[SerializeField] private MonoBehaviour mTarget;
	[SerializeField] private string mMethodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	// A destroyed target is skipped, as in NGUI.
	internal void Execute()
	{
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
		for (Type type = mTarget.GetType(); type != null; type = type.BaseType)
		{
			MethodInfo method = type.GetMethod(mMethodName,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
				null, Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, null, null);
				return;
			}
		}
		Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName + "()");
	}

	// Iterates a copy, so a delegate may change the list.
	internal static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
		{
			if (del != null) del.Execute();
		}
	}
}
