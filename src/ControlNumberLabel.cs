using UnityEngine;

/// <summary>
/// A label of the game's UI that shows a number.
/// </summary>
public class ControlNumberLabel : MonoBehaviour {
	public float value { get; set; }
}
