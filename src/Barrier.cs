/*
 * Empty barrier marker; Unity adds a mesh filter, renderer and collider to it.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider))]
public class Barrier : MonoBehaviour
{

}
