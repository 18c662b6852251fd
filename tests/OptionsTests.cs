/*
 * Checks that OptionsManager and SettingsController read and write PlayerPrefs, raise change
 * events only on real changes, and pass social sign-in results to their callbacks. The constructor
 * resets Host and the Facebook and Twitter combos before each test.
 */
using UnityEngine;

// Options and settings kept in PlayerPrefs.
public class OptionsTests
{
	public OptionsTests()
	{
		Host.Reset();
		Prime31.FacebookCombo.TestReset();
		Prime31.TwitterCombo.TestReset();
	}

	[Fact]
	public void SettersStoreAndRaiseOnlyOnChange()
	{
		int musicEvents = 0;
		OptionsManager.OnOptionChangedHandler onMusic = on => musicEvents++;
		OptionsManager.OnMusicChanged += onMusic;
		// The event is static, so the handler is removed in finally to keep it out of later tests.
		try
		{
			Assert.True(OptionsManager.GetMusic());
			// Music starts on, so setting true changes nothing: no event is raised and no key is
			// written.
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

		// Any non-zero number reads as on.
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
		// Vanity is not in the cycle, so cycling from it goes back to ChaseFar.
		OptionsManager.SetCameraMode(CameraTarget.Mode.Vanity);
		OptionsManager.CycleCameraMode();
		Assert.Equal(CameraTarget.Mode.ChaseFar, OptionsManager.GetCameraMode());
	}

	[Fact]
	public void SettingsReadMissingKeysAsOffAndClassic()
	{
		// With no keys stored, music reads off here, though OptionsManager's music reads on, and
		// controls read CLASSIC.
		Assert.False(SettingsController.enableMusic);
		Assert.Equal(ControlType.CLASSIC, SettingsController.controlType);
		SettingsController.enableSound = true;
		Assert.True(SettingsController.enableSound);
		PlayerPrefs.SetInt("SETTINGS_ENABLE_MUSIC", 2);
		// A stored 2 reads as off, unlike OPTIONS_REMINDERS, where 7 reads as on.
		Assert.False(SettingsController.enableMusic);
	}

	[Fact]
	public void ControlModeSoundAndSocialSettersReachTheirControllers()
	{
		int modeEvents = 0;
		OptionsManager.OnControlModeChangedHandler onMode = mode => modeEvents++;
		OptionsManager.OnControlModeChange += onMode;
		try
		{
			Assert.Equal(ControlMode.Tap, OptionsManager.GetControlMode());
			OptionsManager.SetControlMode(ControlMode.Tap);
			Assert.Equal(0, modeEvents);
			// A mode stored by another build is read back as its number and replaced once.
			PlayerPrefs.SetInt("OPTIONS_CONTROL_MODE", 3);
			Assert.Equal((ControlMode)3, OptionsManager.GetControlMode());
			OptionsManager.SetControlMode(ControlMode.Tap);
			// Replacing the unknown mode with Tap counts as a change and raises one event.
			Assert.Equal(1, modeEvents);
			Assert.Equal(ControlMode.Tap, OptionsManager.GetControlMode());
		}
		finally { OptionsManager.OnControlModeChange -= onMode; }

		// Sound groups play only while sound effects are on.
		var audio = new GameObject("audio").AddComponent<AudioManager>();
		OptionsManager.SetSoundFX(false);
		audio.PlaySoundGroup(AudioManager.SoundGroup.ui_buy);
		OptionsManager.SetSoundFX(true);
		audio.PlaySoundGroup(AudioManager.SoundGroup.ui_press);
		// The ui_buy group played while effects were off is not recorded.
		Assert.Equal(new[] { AudioManager.SoundGroup.ui_press }, audio.played);

		new GameObject("facebook").AddComponent<FacebookController>();
		new GameObject("twitter").AddComponent<TwitterController>();
		// Facebook has a signed-in account, so its connect succeeds; both callbacks have already
		// run by the time the asserts read them.
		Prime31.FacebookCombo.TestSignIn();
		bool? facebook = null, twitter = null;
		OptionsManager.SetFacebookConnected(true, ok => facebook = ok);
		OptionsManager.SetTwitterConnected(true, ok => twitter = ok);
		Assert.True(facebook);
		Assert.True(OptionsManager.GetFacebookConnected());
		// No Twitter account here: the login fails and its wait dialog closes.
		Assert.False(twitter);
		Assert.False(OptionsManager.GetTwitterConnected());
		Assert.False(DialogManager.isOpen);
		OptionsManager.SetFacebookConnected(false, ok => facebook = ok);
		Assert.False(OptionsManager.GetFacebookConnected());
		Assert.Empty(Host.Exceptions);
	}
}
