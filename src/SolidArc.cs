using System;
using UnityEngine;

/// <summary>
/// A solid tube the racers hover over, outside it: the normal points away from the centre line.
/// </summary>
[Serializable]
public class SolidArc : TrackSurface
{
	public override bool IsSolid
	{
		get { return true; }
	}

	public override SurfaceInfo GetSurfaceInfo(TrackPointInfo point, Vector3 position, float hoverHeight)
	{
		SurfaceInfo info = new SurfaceInfo();
		float length;
		info.normal = GetRadial(point, position, out length);
		info.distance = length - GetSize(point.time);
		return info;
	}

	public override VectorTransform GetTransformInfo(float rotation, float time, Transform controlPoint, bool surfacePoint)
	{
		Vector3 centre, forward, up, normal;
		GetFrame(rotation, time, controlPoint, out centre, out forward, out up, out normal);
		return MakeTransform(surfacePoint ? centre + normal * GetSize(time) : centre, forward, normal);
	}
}
