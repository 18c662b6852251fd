using UnityEngine;

/// <summary>
/// A label of the game's UI that shows a number: setting the value sets the label's text.
/// </summary>
public class ControlNumberLabel : ControlLabel {
	private float number;

	public float value {
		get { return number; }
		set {
			number = value;
			text = value.ToString();
		}
	}
}
