using UnityEngine;

/// <summary>
/// Scales the UI to the screen. ratio is the scale it applies; 1 means unscaled.
/// </summary>
public class UIScaler : MonoBehaviour
{
	public static float ratio = 1f;
}
