using System;
using UnityEngine;

/// <summary>
/// A tunnel the racers drive round inside: the normal points in to the centre line, so rotation 0
/// is the floor.
/// </summary>
[Serializable]
public class SurfaceTunnel : TrackSurface
{
	public override bool IsSolid
	{
		get { return true; }
	}

	public override SurfaceInfo GetSurfaceInfo(TrackPointInfo point, Vector3 position, float hoverHeight)
	{
		SurfaceInfo info = new SurfaceInfo();
		float length;
		Vector3 radial = GetRadial(point, position, out length);
		// On the centre line the floor is below, so the normal is the point's up.
		info.normal = length > 1e-5f ? -radial : radial;
		info.distance = GetSize(point.time) - length;
		return info;
	}

	public override VectorTransform GetTransformInfo(float rotation, float time, Transform controlPoint, bool surfacePoint)
	{
		Vector3 centre, forward, up, normal;
		GetFrame(rotation, time, controlPoint, out centre, out forward, out up, out normal);
		return MakeTransform(surfacePoint ? centre - normal * GetSize(time) : centre, forward, normal);
	}
}
