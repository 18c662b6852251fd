using System;
using UnityEngine;

/// <summary>
/// The shape the racers hover over along one control point's section of track: a tube of radius
/// size round the section's curve. Curves are evaluated at the point's time along the section, or
/// at the racer's distance from the surface.
/// </summary>
[Serializable]
public abstract class TrackSurface
{
	/// <summary>
	/// Where a racer is relative to the surface.
	/// </summary>
	[Serializable]
	public struct SurfaceInfo
	{
		/// <summary>
		/// Signed height above the surface; negative means below a solid surface.
		/// </summary>
		public float distance;
		public Vector3 normal;
	}

	public SurfaceCurve curve;

	/// <summary>
	/// The tube's radius along the section, by time.
	/// </summary>
	public AnimationCurve size;

	public AnimationCurve hoverFactor;
	public AnimationCurve rotationFactor;
	public AnimationCurve steerFactor;

	public abstract bool IsSolid { get; }

	public float GetSize(float time)
	{
		return size.Evaluate(time);
	}

	/// <summary>
	/// The section's up direction at t, in the control point's local space.
	/// </summary>
	public Vector3 GetUpVector(float t)
	{
		return curve.Up(t);
	}

	public abstract SurfaceInfo GetSurfaceInfo(TrackPointInfo point, Vector3 position, float hoverHeight);

	/// <summary>
	/// rotation is a fraction of a turn around the track at time t of the section. The pose is on
	/// the surface when surfacePoint is set, else on the centre line; its up is the surface normal.
	/// </summary>
	public abstract VectorTransform GetTransformInfo(float rotation, float time, Transform controlPoint, bool surfacePoint);

	/// <summary>
	/// The world centre and direction of the section at time, and the direction at rotation round
	/// it (0 up, 0.25 right), as TrackControlPoint.GetNormalAtRotation gives it.
	/// </summary>
	protected void GetFrame(float rotation, float time, Transform controlPoint, out Vector3 centre, out Vector3 forward, out Vector3 up, out Vector3 normal)
	{
		centre = controlPoint.TransformPoint(curve.Position(time));
		forward = controlPoint.TransformDirection(curve.Direction(time));
		up = controlPoint.TransformDirection(GetUpVector(time));
		float angle = rotation * 2 * Mathf.PI;
		normal = Quaternion.LookRotation(forward, up) * new Vector3(Mathf.Sin(angle), Mathf.Cos(angle), 0);
	}

	/// <summary>
	/// The direction from the track's centre line at point out to position, square to the track;
	/// the point's up when position is on the centre line. length is the distance.
	/// </summary>
	protected static Vector3 GetRadial(TrackPointInfo point, Vector3 position, out float length)
	{
		Vector3 offset = position - point.position;
		offset -= Vector3.Project(offset, point.forward);
		length = offset.magnitude;
		return length > 1e-5f ? offset / length : point.up;
	}

	protected static VectorTransform MakeTransform(Vector3 position, Vector3 forward, Vector3 up)
	{
		VectorTransform result = new VectorTransform();
		result.position = position;
		result.forward = forward;
		result.up = up;
		return result;
	}
}
