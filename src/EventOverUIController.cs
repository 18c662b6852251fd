using UnityEngine;

/// <summary>
/// The event-over menu of the global UI root, which outlives scene loads.
/// </summary>
public class EventOverUIController : MonoBehaviour
{
	/// <summary>
	/// Continue: the menu closes and the title scene loads, on the map of the league just played.
	/// </summary>
	public void OnClick_Continue()
	{
		GlobalUI.Back(true);
		Application.LoadLevel(TitleUI.SceneName);
	}
}
