using UnityEngine;

/// <summary>
/// Scales the UI to the screen. ratio is the scale it applies; 1 means unscaled.
/// </summary>
public class UIScaler : MonoBehaviour
{
	public static float ratio = 1f;

	/// <summary>
	/// The screen height the UI is laid out for.
	/// </summary>
	public float referenceHeight = 720f;

	/// <summary>
	/// Example: a 360 pixel high screen gives ratio 0.5.
	/// </summary>
	void Awake()
	{
		ratio = Screen.height / referenceHeight;
	}
}
