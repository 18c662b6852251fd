/*
 * Editor helper that paints vertex colors on a copy of a source mesh. ReloadMesh destroys the
 * previous copy, copies sourceMesh again and assigns the copy to the mesh filter.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class VertexPaint : MonoBehaviour 
{
	public Mesh sourceMesh;
	public bool showVertexColors;
	public Mesh mesh;
	public Material vertexColorMaterial;
	public bool isSelected;
	public string assetPath;
	
	void OnEnable()
	{
	}

    void OnDisable()
    {
        // Turns the renderer back on when the component is disabled.
        renderer.enabled = true;    
    }
	
	public void ReloadMesh()
	{
		if (mesh != null)
		{
			DestroyImmediate(mesh);
		}
		// With no source the old copy is still destroyed but the filter is left as it was.
		if (sourceMesh == null) return;
		mesh = sourceMesh.Copy();
		mesh.name = sourceMesh.name + " (Vertex Painted)";
		GetComponent<MeshFilter>().sharedMesh = mesh;
	}
}
