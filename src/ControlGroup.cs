using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of controls that takes input focus. The focused group's object receives the press
/// messages (OnPressBack, OnPressAction2, OnPressLeft, OnPressRight).
/// Focused groups stack: focusing puts a group on top, and discarding it gives the focus back to
/// the group focused before it.
/// </summary>
public class ControlGroup : MonoBehaviour {
	private static readonly List<ControlGroup> stack = new List<ControlGroup>();

	/// <summary>
	/// The group that has input first, or null. Destroyed groups leave the stack.
	/// </summary>
	public static ControlGroup focused {
		get {
			stack.RemoveAll(group => group == null);
			return stack.Count > 0 ? stack[stack.Count - 1] : null;
		}
	}

	/// <summary>
	/// The selected control of this group, or null.
	/// </summary>
	public ControlElement selected { get; internal set; }

	public void Focus() {
		stack.Remove(this);
		stack.Add(this);
	}

	public void Discard() {
		stack.Remove(this);
	}

	/// <summary>
	/// Selects the group's default control without focusing the group.
	/// </summary>
	public void SetDefaultControl() {
		foreach (ControlElement element in GetComponentsInChildren<ControlElement>()) {
			if (element.defaultSelection) {
				selected = element;
				return;
			}
		}
	}

	/// <summary>
	/// The input layer's press, e.g. "OnPressBack" for the back key: sent to the focused group's
	/// object only.
	/// </summary>
	public static void Press(string message) {
		if (focused != null)
			focused.gameObject.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
	}
}
