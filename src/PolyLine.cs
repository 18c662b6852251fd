using System;
using UnityEngine;

/// <summary>
/// Distances along a line of points, used by the track to map a distance to a sample index.
/// </summary>
[Serializable]
public class PolyLine
{
	public int PointCount
	{
		get { throw new NotImplementedException(); }
	}

	public float GetDistanceAtIndex(int index)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Index of the last point whose distance is not past distance.
	/// </summary>
	public int GetIndexBeforeDistance(float distance)
	{
		throw new NotImplementedException();
	}
}
