using System;
using UnityEngine;

/// <summary>
/// A solid arc the racers hover over.
/// </summary>
[Serializable]
public class SoidArc : TrackSurface
{
	public override bool IsSolid
	{
		get { throw new NotImplementedException(); }
	}

	public override float GetSize(float time)
	{
		throw new NotImplementedException();
	}

	public override Vector3 GetUpVector(float t)
	{
		throw new NotImplementedException();
	}

	public override SurfaceInfo GetSurfaceInto(TrackPointInfo point, Vector3 position, float hoverHeight)
	{
		throw new NotImplementedException();
	}

	public override VectorTransform GetTransformInfo(float rotation, float time, Transform controlPoint, bool surfacePoint)
	{
		throw new NotImplementedException();
	}
}
