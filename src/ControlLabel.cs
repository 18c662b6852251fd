using UnityEngine;

/// <summary>
/// A text label of the game's UI. It keeps the text, size and colour set on it. The text set is
/// taken as a localisation key: reading it gives the key's text in the current language, and text
/// that is no key reads back as it was set.
/// </summary>
public class ControlLabel : MonoBehaviour {
	private string key;

	public string text {
		get { return Localization.Get(key); }
		set { key = value; }
	}

	public int fontSize { get; set; }
	public Color color { get; set; }
}
