using UnityEngine;

/// <summary>
/// A track object switched by the type of race event (Track.toggles).
/// </summary>
public class RaceEventToggle : MonoBehaviour
{
}
