using UnityEngine;

/// <summary>
/// A panel of the race HUD. HUDController finds every BaseHUD below it and shows each by event
/// type. Show and Hide tween the panel with the TweenToggle on the same object.
/// </summary>
public class BaseHUD : MonoBehaviour {
	public virtual void Show() {
		GetComponent<TweenToggle>().Show(false);
	}

	public virtual void Hide() {
		GetComponent<TweenToggle>().Hide(false);
	}
}
