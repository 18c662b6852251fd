using UnityEngine;

/// <summary>
/// Hangar behaviour of a plane model shown in the carousel.
/// </summary>
public class VehicleHangerController : MonoBehaviour
{
}
