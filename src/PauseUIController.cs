using UnityEngine;

/// <summary>
/// The pause menu of the global UI root, which outlives scene loads.
/// </summary>
public class PauseUIController : MonoBehaviour
{
	/// <summary>
	/// The menu closes and the race goes on.
	/// </summary>
	public void OnClick_Resume()
	{
		GlobalUI.Back();
		RaceController.Instance.ResumeRace();
	}

	/// <summary>
	/// The run is recorded as quit, so the profile keeps no result for it, and the title scene
	/// loads on the league's map.
	/// </summary>
	public void OnClick_Quit()
	{
		RaceController race = RaceController.Instance;
		race.ResumeRace();
		GlobalUI.Back(true);
		EventResult quit = new EventResult();
		quit.league = PlayState.current.activeLeague;
		quit.leagueEvent = race.currentEvent;
		quit.wasQuit = true;
		PlayState.current.SetEventResult(quit);
		Application.LoadLevel(TitleUI.SceneName);
	}
}
