using System;
using UnityEngine;

/// <summary>
/// A group of controls that takes input focus. The focused group's object receives the press
/// messages (OnPressBack, OnPressAction2, OnPressLeft, OnPressRight).
/// </summary>
public class ControlGroup : MonoBehaviour {
	/// <summary>
	/// The group that has input first, or null.
	/// </summary>
	public static ControlGroup focused { get; private set; }

	public void Focus() {
		throw new NotImplementedException();
	}

	public void Discard() {
		throw new NotImplementedException();
	}

	/// <summary>
	/// Selects the group's default control without focusing the group.
	/// </summary>
	public void SetDefaultControl() {
		throw new NotImplementedException();
	}
}
