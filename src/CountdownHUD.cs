using System.Collections;
using UnityEngine;

/// <summary>
/// The pre-race countdown. HUDController shows it from Awake and runs StartCountdown as a
/// coroutine.
/// </summary>
public class CountdownHUD : BaseHUD {
	public ControlLabel label;
	public int seconds = 3;

	/// <summary>
	/// Counts down a second per number, then shows the take-off call and hides while the race
	/// starts. The caller waits on it, so the race starts seconds after it began.
	/// </summary>
	public IEnumerator StartCountdown() {
		Show();
		for (int i = seconds; i > 0; i--) {
			label.text = i.ToString();
			yield return new WaitForSeconds(1f);
		}
		label.text = LanguageKeys.TakeOff;
		Hide();
	}
}
