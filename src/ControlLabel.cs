using UnityEngine;

/// <summary>
/// A text label of the game's UI. It keeps the text, size and colour set on it.
/// </summary>
public class ControlLabel : MonoBehaviour {
	public string text { get; set; }
	public int fontSize { get; set; }
	public Color color { get; set; }
}
