/*
 * Serializable min and max pairs with helpers for random picks, interpolation and clamping, for
 * use as inspector fields.
 */
using UnityEngine;

[System.Serializable]
public class FloatRange
{
	public float min;
	public float max = 1;
	
	public FloatRange(float min = 0, float max = 1)
	{
		this.min = min;
		this.max = max;
	}
	
	/// <summary>
	/// Unity's float Range includes both ends.
	/// </summary>
	public float Random()
	{
		return UnityEngine.Random.Range(min, max);
	}

	public float Lerp(float t)
	{
		return Mathf.Lerp(min, max, t);
	}
	
	public float InverseLerp(float value)
	{
		return Mathf.InverseLerp(min, max, value);
	}
	
	public float Clamp(float value)
	{
		return Mathf.Clamp(value, min, max);
	}
	
	public float TimeOf(float value)
	{
		// Unlike InverseLerp this doesn't clamp: min 0, max 10, value 15 gives 1.5; equal bounds
		// divide by zero.
		return (value - min)/(max - min);
	}
}

[System.Serializable]
public class IntRange
{
	public int min;
	public int max = 1;
	
	public IntRange(int min, int max)
	{
		this.min = min;
		this.max = max;
	}
	
	public int Random()
	{
		// Unity's integer Range excludes max, so min 0, max 3 returns 0, 1 or 2.
		return UnityEngine.Random.Range(min, max);
	}

	public int Lerp(float t)
	{
		// Rounds the lerped value: min 0, max 3, t 0.4 gives 1.2, returned as 1.
		return Mathf.RoundToInt(Mathf.Lerp(min, max, t));
	}
}
