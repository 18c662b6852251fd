using UnityEngine;

// Job 13: options and settings kept in PlayerPrefs.
public class OptionsTests
{
	public OptionsTests() { Host.Reset(); }

	[Fact]
	public void SettersStoreAndRaiseOnlyOnChange()
	{
		int musicEvents = 0;
		OptionsManager.OnOptionChangedHandler onMusic = on => musicEvents++;
		OptionsManager.OnMusicChanged += onMusic;
		try
		{
			Assert.True(OptionsManager.GetMusic());
			OptionsManager.SetMusic(true);
			Assert.Equal(0, musicEvents);
			Assert.False(PlayerPrefs.HasKey("OPTIONS_MUSIC"));
			OptionsManager.SetMusic(false);
			Assert.Equal(1, musicEvents);
			Assert.False(OptionsManager.GetMusic());
		}
		finally { OptionsManager.OnMusicChanged -= onMusic; }

		Assert.Equal(1f, OptionsManager.GetTiltSensativity());
		OptionsManager.SetTiltSensativity(0.25f);
		Assert.Equal(0.25f, OptionsManager.GetTiltSensativity());

		PlayerPrefs.SetInt("OPTIONS_REMINDERS", 7);
		Assert.True(OptionsManager.GetReminders());
	}

	[Fact]
	public void CameraModeCyclesAndUnknownModeResets()
	{
		Assert.Equal(CameraTarget.Mode.ChaseFar, OptionsManager.GetCameraMode());
		OptionsManager.CycleCameraMode();
		Assert.Equal(CameraTarget.Mode.ChaseClose, OptionsManager.GetCameraMode());
		OptionsManager.CycleCameraMode();
		Assert.Equal(CameraTarget.Mode.Cockpit, OptionsManager.GetCameraMode());
		OptionsManager.CycleCameraMode();
		Assert.Equal(CameraTarget.Mode.ChaseFar, OptionsManager.GetCameraMode());
		OptionsManager.SetCameraMode(CameraTarget.Mode.Vanity);
		OptionsManager.CycleCameraMode();
		Assert.Equal(CameraTarget.Mode.ChaseFar, OptionsManager.GetCameraMode());
	}

	[Fact]
	public void SettingsReadMissingKeysAsOffAndClassic()
	{
		Assert.False(SettingsController.enableMusic);
		Assert.Equal(ControlType.CLASSIC, SettingsController.controlType);
		SettingsController.enableSound = true;
		Assert.True(SettingsController.enableSound);
		PlayerPrefs.SetInt("SETTINGS_ENABLE_MUSIC", 2);
		Assert.False(SettingsController.enableMusic);
	}
}
