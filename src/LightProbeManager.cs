/*
 * Empty marker that makes Unity add a LightProbeGroup, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(LightProbeGroup))]
public class LightProbeManager : MonoBehaviour 
{
}
