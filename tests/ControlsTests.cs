using UnityEngine;

// Tap, tilt and advanced controls fly the player's plane; pause and menus block input.
public class ControlsTests
{
	public ControlsTests()
	{
		Host.Reset();
	}

	// The example's time trial (the player alone) once racing, after a press in its countdown: its
	// HUD's device controls, which race start enables, drive the player's plane.
	static DeviceControls StartPlayer(out Racer player, out RaceController rc, System.Action countdown = null)
	{
		AbstractEvent e;
		rc = RaceTests.Scene(1, out e);
		while (rc.state != RaceControllerState.Countdown) Host.Step(1f / 60f);
		if (countdown != null) countdown();
		while (rc.state != RaceControllerState.Racing) Host.Step(1f / 60f);
		player = rc.Player;
		return Object.FindObjectOfType<DeviceControls>();
	}

	// Turns of the plane round the tube since from, the shorter way.
	static float Turned(Racer player, float from)
	{
		float d = player.engine.rotationNormal - from;
		return d > 0.5f ? d - 1 : d < -0.5f ? d + 1 : d;
	}

	[Fact]
	public void TapAndTiltSteerThePlaneRoundTheTube()
	{
		Input.SetGyroscope(true, Vector3.zero);
		Racer player;
		RaceController rc;
		DeviceControls controls = StartPlayer(out player, out rc);
		Host.Run(3f);
		Assert.InRange(player.CurrentSpeed, 15f, 60f);

		// A finger on the right half steers right, round the tube one way.
		float start = player.engine.rotationNormal;
		Input.SetTouches(new Vector2(Screen.width * 0.8f, 300));
		Host.Run(1f);
		Assert.Equal(1f, controls.inputSteer);
		float right = Turned(player, start);
		Assert.InRange(right, 0.05f, 0.5f);

		// In Tilt mode, tilting the other way steers back; half the sensitivity, half the steer.
		Input.SetTouches();
		OptionsManager.SetControlMode(ControlMode.Tilt);
		Input.SetGyroscope(true, new Vector3(0.8f, 0, 0));
		start = player.engine.rotationNormal;
		Host.Run(1f);
		Assert.InRange(controls.inputSteer, -0.81f, -0.7f);
		Assert.InRange(Turned(player, start), -0.5f, -0.05f);
		OptionsManager.SetTiltSensativity(0.5f);
		Host.Run(0.1f);
		Assert.InRange(controls.inputSteer, -0.41f, -0.35f);
		// A device with no gyroscope steers as far by its accelerometer, the events' mean weighted by time.
		Object.Destroy(Object.FindObjectOfType<TiltController>().gameObject);
		Host.Step(1f / 60f);
		Input.SetGyroscope(false, Vector3.zero);
		new GameObject("Tilt").AddComponent<TiltController>();
		Input.SetAccelerationEvents(new AccelerationEvent(new Vector3(1f, 0, 0), 0.01f), new AccelerationEvent(new Vector3(0.4f, 0, 0), 0.005f));
		Host.Run(1f);
		Assert.InRange(controls.inputSteer, -0.41f, -0.39f);

		// Round the tube and along it, the plane keeps near its hover height.
		Assert.InRange(player.engine.surfaceInfo.distance, 0.5f, player.hoverHeight * 2);
		Assert.InRange(player.CurrentSpeed, 30f, 60f);

		// On sections whose steering fades from their start to their end, the plane steers by where
		// it is along each; flown straight, it drifts round by less than 0.1.
		Input.SetAccelerationEvents();
		Host.Run(2f);
		foreach (TrackControlPoint point in Track.Instance.controlPoints)
			point.surface.steerFactor = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
		start = player.engine.rotationNormal;
		Input.SetTouches(new Vector2(Screen.width * 0.8f, 300));
		Host.Run(1f);
		Assert.InRange(Turned(player, start), 0.12f, 0.5f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AdvancedControlsTurnAutoThrustOff()
	{
		OptionsManager.SetControlMode(ControlMode.Advanced);
		Racer player;
		RaceController rc;
		DeviceControls controls = StartPlayer(out player, out rc);
		Host.Run(2f);
		Assert.Equal(0f, controls.InputData.y);
		Assert.InRange(player.CurrentSpeed, 0f, 1f);

		// Thrust now comes from the screen: held on, the plane flies.
		Input.SetTouches(new Vector2(Screen.width * 0.5f, 300));
		Host.Run(2f);
		Assert.Equal(1f, controls.InputData.y);
		Assert.InRange(player.CurrentSpeed, 10f, 60f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void InputIsIgnoredWhilePausedAndWhileBlocked()
	{
		// Before racing there is nothing to pause.
		Racer player;
		RaceController rc;
		DeviceControls controls = StartPlayer(out player, out rc, () =>
		{
			RaceController.Instance.PauseRace();
			Assert.False(RaceController.Instance.IsPaused);
		});
		Input.SetTouches(new Vector2(10, 300));
		Host.Step(0.1f);
		Assert.Equal(-1f, controls.inputSteer);

		// Paused frames keep the last input.
		rc.PauseRace();
		Assert.True(rc.IsPaused);
		Input.SetTouches(new Vector2(Screen.width - 10, 300));
		Host.Step(0.1f);
		Assert.Equal(-1f, controls.inputSteer);
		UIMenuRoot.Global.GetComponentInChildren<PauseUIController>().OnClick_Resume();
		Host.Step(0.1f);
		Assert.Equal(1f, controls.inputSteer);

		// Blocks pair with releases: input returns only after the last release.
		ControlManager.BlockInput();
		ControlManager.BlockInput();
		Input.SetTouches(new Vector2(10, 300));
		Host.Step(0.1f);
		ControlManager.ReleaseInput();
		Host.Step(0.1f);
		Assert.Equal(1f, controls.inputSteer);
		ControlManager.ReleaseInput();
		Host.Step(0.1f);
		Assert.Equal(-1f, controls.inputSteer);
		Assert.Empty(Host.Exceptions);
	}
}
