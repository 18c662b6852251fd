using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Smooth curve through control points given as offsets from a transform's position. tension
/// shapes the curve (0 a Catmull-Rom curve, 1 straight lines) and subdivisionAngle (degrees) sets
/// how finely it is split: each span gets a piece for every subdivisionAngle its direction turns.
/// </summary>
[Serializable]
public class PolyCurve
{
	public float tension;
	public float subdivisionAngle;
	public List<Vector3> controlPoints = new List<Vector3>();

	/// <summary>
	/// The curve in world space, split into straight pieces; built by UpdatePoints.
	/// </summary>
	public PolyLine line;

	/// <summary>
	/// Rebuilds the curve from the control points placed relative to t.
	/// </summary>
	public void UpdatePoints(Transform t)
	{
		List<Vector3> world = new List<Vector3>();
		foreach (Vector3 offset in controlPoints)
		{
			world.Add(t.position + offset);
		}

		List<Vector3> points = new List<Vector3>();
		points.Add(world[0]);
		for (int i = 0; i + 1 < world.Count; i++)
		{
			Vector3 p0 = world[i];
			Vector3 p1 = world[i + 1];
			Vector3 m0 = (p1 - world[Math.Max(i - 1, 0)]) * (0.5f * (1 - tension));
			Vector3 m1 = (world[Math.Min(i + 2, world.Count - 1)] - p0) * (0.5f * (1 - tension));

			float turn = m0.sqrMagnitude > 0 && m1.sqrMagnitude > 0 ? Mathf.Acos(Mathf.Clamp(Vector3.Dot(m0.normalized, m1.normalized), -1, 1)) * Mathf.Rad2Deg : 0;
			int pieces = subdivisionAngle > 0 ? Math.Max(1, (int)Math.Ceiling(turn / subdivisionAngle)) : 1;
			for (int k = 1; k <= pieces; k++)
			{
				points.Add(Hermite(p0, m0, p1, m1, (float)k / pieces));
			}
		}
		line = new PolyLine(points.ToArray());
	}

	static Vector3 Hermite(Vector3 p0, Vector3 m0, Vector3 p1, Vector3 m1, float s)
	{
		float s2 = s * s;
		float s3 = s2 * s;
		return p0 * (2 * s3 - 3 * s2 + 1) + m0 * (s3 - 2 * s2 + s) + p1 * (-2 * s3 + 3 * s2) + m1 * (s3 - s2);
	}

	/// <summary>
	/// World position at the given distance along the curve, held at its ends.
	/// </summary>
	public Vector3 GetPointAtDistance(float distance)
	{
		return line.GetPointAtDistance(distance);
	}
}
