/*
 * Empty component marked to run in edit mode; it defines no members.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DefaultCameraTargets : MonoBehaviour {


}
