using System;
using UnityEngine;

/// <summary>
/// The shape the racers hover over along one control point's section of track. Curves are
/// evaluated at the point's time along the section, or at the racer's distance from the surface.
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

	public AnimationCurve hoverFactor;
	public AnimationCurve rotationFactor;
	public AnimationCurve steerFactor;

	public abstract bool IsSolid { get; }

	public abstract float GetSize(float time);

	public abstract Vector3 GetUpVector(float t);

	public abstract SurfaceInfo GetSurfaceInto(TrackPointInfo point, Vector3 position, float hoverHeight);

	/// <summary>
	/// rotation is a fraction of a turn around the track at time t of the section.
	/// </summary>
	public abstract VectorTransform GetTransformInfo(float rotation, float time, Transform controlPoint, bool surfacePoint);
}
