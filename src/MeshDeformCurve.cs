using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bends meshes along a curve. deformSources lists the meshes it deforms, each with the instance
/// built for it.
/// </summary>
public class MeshDeformCurve : MonoBehaviour
{
	[Serializable]
	public class MeshDeformConfig
	{
		public GameObject instance;
	}

	public List<MeshDeformConfig> deformSources = new List<MeshDeformConfig>();
}
