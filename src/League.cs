using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A league: its events, in order, and how it shows on the league lists.
/// </summary>
public class League : ScriptableObject {
	public string id;
	/// <summary>
	/// Localisation key of the league's name.
	/// </summary>
	public string title;
	public bool isDefault;
	public bool isComingSoon;
	public List<AbstractEvent> events = new List<AbstractEvent>();
}
