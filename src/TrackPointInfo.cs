using System;
using UnityEngine;

/// <summary>
/// One flattened track sample: the control point it belongs to (index), its segment within that
/// point, the spline time 0..1 within the point, the distance along the track and its frame.
/// </summary>
[Serializable]
public class TrackPointInfo
{
	public int index;
	public int segment;
	public float time;
	public float distance;
	public Vector3 position;
	public Vector3 forward;
	public Vector3 up;

	public TrackPointInfo(int index, int segment, float time, float distance, Vector3 position, Vector3 forward, Vector3 up)
	{
		this.index = index;
		this.segment = segment;
		this.time = time;
		this.distance = distance;
		this.position = position;
		this.forward = forward;
		this.up = up;
	}

	public TrackPointInfo Copy()
	{
		return (TrackPointInfo)MemberwiseClone();
	}

	/// <summary>
	/// The rotation of normal around the track as a fraction of a turn, 0..1: up gives 0 and right
	/// 0.25, the inverse of TrackControlPoint.GetNormalAtRotation.
	/// </summary>
	public float GetRotation(Vector3 normal)
	{
		Quaternion frame = Quaternion.LookRotation(forward, up);
		float angle = Mathf.Atan2(Vector3.Dot(normal, frame * Vector3.right), Vector3.Dot(normal, frame * Vector3.up));
		return MathUtility.FractPart(angle / (2 * Mathf.PI));
	}
}
