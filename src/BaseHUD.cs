using System;
using UnityEngine;

/// <summary>
/// A panel of the race HUD. HUDController finds every BaseHUD below it and shows each by event
/// type.
/// </summary>
public class BaseHUD : MonoBehaviour {
	public virtual void Show() {
		throw new NotImplementedException();
	}

	public virtual void Hide() {
		throw new NotImplementedException();
	}
}
