using System;
using UnityEngine;

/// <summary>
/// A position with its forward and up directions.
/// </summary>
[Serializable]
public struct VectorTransform
{
	public Vector3 position;
	public Vector3 forward;
	public Vector3 up;
}
