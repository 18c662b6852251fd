using UnityEngine;

/// <summary>
/// A button in a ControlGroup that can take the selection.
/// </summary>
public class ControlButton : ControlElement {
	/// <summary>
	/// Makes this button the selected control of the group above it.
	/// </summary>
	public void Select() {
		ControlGroup group = NGUITools.FindInParents<ControlGroup>(gameObject);
		if (group == null) {
			Debug.LogWarning("ControlButton " + name + " has no ControlGroup above it");
			return;
		}
		group.selected = this;
	}
}
