using System;
using UnityEngine;

/// <summary>
/// A button in a ControlGroup that can take the selection.
/// </summary>
public class ControlButton : MonoBehaviour {
	public void Select() {
		throw new NotImplementedException();
	}
}
