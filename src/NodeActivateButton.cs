/*
 * Empty component with no fields or behaviour; it only marks an object.
 */
using UnityEngine;

public class NodeActivateButton : MonoBehaviour
{

}
