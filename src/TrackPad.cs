using UnityEngine;

/// <summary>
/// A pad on the track surface (boost or power-up); its light mesh is bent to the track.
/// </summary>
public class TrackPad : MonoBehaviour
{
	public MeshDeformCurve lightDeform;
}
