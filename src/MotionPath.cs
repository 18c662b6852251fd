using UnityEngine;

/// <summary>
/// A path the camera follows in a track's intro (Track.introPaths).
/// </summary>
public class MotionPath : MonoBehaviour
{
}
