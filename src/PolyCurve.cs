using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Smooth curve through control points given as offsets from a transform. tension shapes the
/// curve and subdivisionAngle sets how finely it is split.
/// </summary>
[Serializable]
public class PolyCurve
{
	public float tension;
	public float subdivisionAngle;
	public List<Vector3> controlPoints = new List<Vector3>();

	/// <summary>
	/// Rebuilds the curve from the control points placed relative to t.
	/// </summary>
	public void UpdatePoints(Transform t)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// World position at the given distance along the curve.
	/// </summary>
	public Vector3 GetPointAtDistance(float distance)
	{
		throw new NotImplementedException();
	}
}
