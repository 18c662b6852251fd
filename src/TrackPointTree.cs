using System;
using UnityEngine;

/// <summary>
/// Nearest-neighbour search over the track samples: a k-d tree splitting on x, y and z in turn.
/// </summary>
public class TrackPointTree
{
	Vector3 position;
	int index;
	int axis;
	TrackPointTree left;
	TrackPointTree right;

	public static TrackPointTree MakeFromPoints(TrackPointInfo[] points)
	{
		int[] indices = new int[points.Length];
		for (int i = 0; i < indices.Length; i++)
		{
			indices[i] = i;
		}
		return Make(points, indices, 0, indices.Length, 0);
	}

	// Splits indices[from..to) at the median along axis; the median becomes this node.
	static TrackPointTree Make(TrackPointInfo[] points, int[] indices, int from, int to, int axis)
	{
		if (from >= to)
		{
			return null;
		}
		Array.Sort(indices, from, to - from, new AxisComparer(points, axis));
		int middle = (from + to) / 2;
		TrackPointTree node = new TrackPointTree();
		node.index = indices[middle];
		node.position = points[node.index].position;
		node.axis = axis;
		node.left = Make(points, indices, from, middle, (axis + 1) % 3);
		node.right = Make(points, indices, middle + 1, to, (axis + 1) % 3);
		return node;
	}

	/// <summary>
	/// The index into the points the tree was made from.
	/// </summary>
	public int FindNearest(Vector3 p)
	{
		int best = index;
		float bestSqr = float.PositiveInfinity;
		Search(p, ref best, ref bestSqr);
		return best;
	}

	void Search(Vector3 p, ref int best, ref float bestSqr)
	{
		float sqr = (p - position).sqrMagnitude;
		if (sqr < bestSqr)
		{
			bestSqr = sqr;
			best = index;
		}
		float offset = Component(p, axis) - Component(position, axis);
		TrackPointTree near = offset < 0 ? left : right;
		TrackPointTree far = offset < 0 ? right : left;
		if (near != null)
		{
			near.Search(p, ref best, ref bestSqr);
		}
		// The far side can only hold a nearer point when the splitting plane is nearer than the best.
		if (far != null && offset * offset < bestSqr)
		{
			far.Search(p, ref best, ref bestSqr);
		}
	}

	static float Component(Vector3 v, int axis)
	{
		return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
	}

	class AxisComparer : System.Collections.Generic.IComparer<int>
	{
		readonly TrackPointInfo[] points;
		readonly int axis;

		public AxisComparer(TrackPointInfo[] points, int axis)
		{
			this.points = points;
			this.axis = axis;
		}

		public int Compare(int a, int b)
		{
			return Component(points[a].position, axis).CompareTo(Component(points[b].position, axis));
		}
	}
}
