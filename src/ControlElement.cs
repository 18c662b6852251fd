using UnityEngine;

/// <summary>
/// A control that a ControlGroup can move input focus to. The group's default control is the one
/// marked defaultSelection.
/// </summary>
public class ControlElement : MonoBehaviour {
	public bool defaultSelection;
}
