using System;
using UnityEngine;

/// <summary>
/// Blends a flat section into a shaped surface: at time 0 a flat floor level with the top of the
/// tube, at time 1 the tube the racers hover over (as SolidArc), the floor rolled round it between.
/// </summary>
[Serializable]
public class SurfaceTransition : TrackSurface
{
	/// <summary>
	/// The flat part has nothing under it to push a racer out of.
	/// </summary>
	public override bool IsSolid
	{
		get { return false; }
	}

	public override SurfaceInfo GetSurfaceInfo(TrackPointInfo point, Vector3 position, float hoverHeight)
	{
		float radius = GetSize(point.time);
		float length;
		Vector3 radial = GetRadial(point, position, out length);
		Vector3 up = Quaternion.LookRotation(point.forward, point.up) * Vector3.up;
		float flatDistance = Vector3.Dot(position - point.position, up) - radius;

		SurfaceInfo info = new SurfaceInfo();
		info.normal = Vector3.Slerp(up, radial, point.time).normalized;
		info.distance = Mathf.Lerp(flatDistance, length - radius, point.time);
		return info;
	}

	public override VectorTransform GetTransformInfo(float rotation, float time, Transform controlPoint, bool surfacePoint)
	{
		Vector3 centre, forward, up, normal;
		GetFrame(rotation, time, controlPoint, out centre, out forward, out up, out normal);
		float radius = GetSize(time);
		// The floor point is the tube point unrolled: the arc from the top laid out sideways.
		float arc = (MathUtility.FractPart(rotation + 0.5f) - 0.5f) * 2 * Mathf.PI * radius;
		Vector3 right = Vector3.Cross(up, forward).normalized;
		Vector3 flat = centre + up * radius + right * arc;
		Vector3 position = surfacePoint ? Vector3.Lerp(flat, centre + normal * radius, time) : centre;
		return MakeTransform(position, forward, Vector3.Slerp(up, normal, time).normalized);
	}
}
