using System;
using UnityEngine;

/// <summary>
/// Nearest-neighbour search over the track samples.
/// </summary>
public class TrackPointTree
{
	public static TrackPointTree MakeFromPoints(TrackPointInfo[] points)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// The index into the points the tree was made from.
	/// </summary>
	public int FindNearest(Vector3 p)
	{
		throw new NotImplementedException();
	}
}
