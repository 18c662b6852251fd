using System;
using UnityEngine;

/// <summary>
/// A label that counts from one number to another, shown with a numeric format string.
/// </summary>
public class ValueTicker : MonoBehaviour
{
	public string format;
	public float startValue;

	public void SetData(float start, float end, bool immediate)
	{
		throw new NotImplementedException();
	}
}
