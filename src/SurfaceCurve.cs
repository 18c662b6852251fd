using System;
using UnityEngine;

/// <summary>
/// The spline a track surface follows through its section, parameterised by time 0..1.
/// </summary>
[Serializable]
public class SurfaceCurve
{
	public Vector3 Direction(float t)
	{
		throw new NotImplementedException();
	}
}
