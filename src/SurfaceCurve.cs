using System;
using UnityEngine;

/// <summary>
/// The spline a track surface follows through its section, parameterised by time 0..1: a cubic
/// Bezier in the control point's local space, from the control point (start) to the next one
/// (end), with the up direction turning from startUp to endUp.
/// </summary>
[Serializable]
public class SurfaceCurve
{
	public Vector3 start;
	public Vector3 startTangent;
	public Vector3 endTangent;
	public Vector3 end;
	public Vector3 startUp = Vector3.up;
	public Vector3 endUp = Vector3.up;

	public Vector3 Position(float t)
	{
		float s = 1 - t;
		return start * (s * s * s) + startTangent * (3 * s * s * t) + endTangent * (3 * s * t * t) + end * (t * t * t);
	}

	public Vector3 Direction(float t)
	{
		float s = 1 - t;
		Vector3 derivative = (startTangent - start) * (3 * s * s) + (endTangent - startTangent) * (6 * s * t) + (end - endTangent) * (3 * t * t);
		return derivative.normalized;
	}

	/// <summary>
	/// The up direction at t, square to the curve's direction.
	/// </summary>
	public Vector3 Up(float t)
	{
		Vector3 forward = Direction(t);
		Vector3 up = Vector3.Slerp(startUp, endUp, t);
		return (up - Vector3.Project(up, forward)).normalized;
	}
}
