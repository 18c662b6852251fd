using UnityEngine;

/// <summary>
/// An effect transition driven by FXController, which sets its time and colour.
/// </summary>
public abstract class BaseTransition : MonoBehaviour {
	public abstract void SetTime(float t);

	public abstract void SetColor(Color c);
}
