// Stand-in for the RpsData remote config component: there are no remote values here, so a read gives the default unless a test's call set a value.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class RpsData : MonoBehaviour
{
	private readonly Dictionary<string, object> values = new Dictionary<string, object>();

	// A value that does not convert to T (e.g. "abc" read as an int) also gives the default.
	public T GetUpdatedVariable<T>(string key, T defaultValue)
	{
		object value;
		if (key == null || !values.TryGetValue(key, out value)) return defaultValue;
		if (value is T) return (T)value;
		try
		{
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
			Debug.LogWarning("RpsData: value of '" + key + "' is not a " + typeof(T).Name);
			return defaultValue;
		}
	}

	// Only tests call this: the remote value of a key, as the service would send it.
	public void TestSetVariable(string key, object value)
	{
		values[key] = value;
	}
}
