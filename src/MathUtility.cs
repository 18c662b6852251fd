using System;
using UnityEngine;

/// <summary>
/// Small maths helpers shared by the track, the pads and the texture line drawing.
/// </summary>
public static class MathUtility
{
	/// <summary>
	/// Fractional part of x: 2.25 gives 0.25, -0.25 gives 0.75.
	/// </summary>
	public static float FractPart(float x)
	{
		return x - Mathf.Floor(x);
	}

	/// <summary>
	/// One minus the fractional part of x: 2.25 gives 0.75.
	/// </summary>
	public static float RFractPart(float x)
	{
		return 1 - FractPart(x);
	}

	/// <summary>
	/// Goes from from to to as t runs 0 to 1, shaped by mode; t is clamped to 0..1. Smooth eases in
	/// and out: 0.25 gives 0.15625 of the way.
	/// </summary>
	public static float Interpolate(float from, float to, float t, InterpolationMode mode)
	{
		t = Mathf.Clamp01(t);
		switch (mode)
		{
			case InterpolationMode.Smooth:
				t = t * t * (3f - 2f * t);
				break;
		}
		return from + (to - from) * t;
	}

	/// <summary>
	/// Projection of point onto the line a to b, as a fraction of a to b: 0 at a, 1 at b, below 0
	/// behind a and above 1 beyond b.
	/// </summary>
	public static float PointAlongSegment(Vector3 point, Vector3 a, Vector3 b)
	{
		Vector3 ab = b - a;
		return Vector3.Dot(point - a, ab) / Vector3.Dot(ab, ab);
	}
}
