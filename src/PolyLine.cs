using System;
using UnityEngine;

/// <summary>
/// Distances along a line of points, used by the track to map a distance to a sample index.
/// </summary>
[Serializable]
public class PolyLine
{
	public Vector3[] points;
	/// <summary>
	/// Distance from the first point along the line, one per point.
	/// </summary>
	public float[] distances;

	public PolyLine(Vector3[] points)
	{
		this.points = points;
		distances = new float[points.Length];
		for (int i = 1; i < points.Length; i++)
		{
			distances[i] = distances[i - 1] + Vector3.Distance(points[i - 1], points[i]);
		}
	}

	public int PointCount
	{
		get { return points.Length; }
	}

	public float GetDistanceAtIndex(int index)
	{
		return distances[index];
	}

	/// <summary>
	/// Index of the last point whose distance is not past distance; 0 before the start.
	/// </summary>
	public int GetIndexBeforeDistance(float distance)
	{
		int low = 0;
		int high = distances.Length - 1;
		while (low < high)
		{
			int middle = (low + high + 1) / 2;
			if (distances[middle] <= distance)
			{
				low = middle;
			}
			else
			{
				high = middle - 1;
			}
		}
		return low;
	}

	/// <summary>
	/// The point at distance along the line, held at the ends.
	/// </summary>
	public Vector3 GetPointAtDistance(float distance)
	{
		int i = GetIndexBeforeDistance(distance);
		if (i == points.Length - 1)
		{
			return points[i];
		}
		return Vector3.Lerp(points[i], points[i + 1], (distance - distances[i]) / (distances[i + 1] - distances[i]));
	}
}
