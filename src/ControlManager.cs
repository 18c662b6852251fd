using System;
using UnityEngine;

/// <summary>
/// The game's input state: steering, thrust and the action press read by DeviceControls, and the
/// input block used by menus. Each BlockInput is paired with one ReleaseInput.
/// </summary>
public static class ControlManager {
	public static event Action<ControlMode> OnActiveDeviceChanged;
	public static event Action OnControllerDetached;

	/// <summary>
	/// Tilt (0 while tilt is off) plus taps: a finger on the left half of the screen steers left
	/// (-1), one on the right half steers right (+1). PlayerControls clamps the sum.
	/// </summary>
	public static float Turn {
		get {
			float turn = TiltController.value;
			for (int i = 0; i < Input.touchCount; i++) {
				turn += Input.GetTouch(i).position.x < Screen.width * 0.5f ? -1f : 1f;
			}
			return turn;
		}
	}

	/// <summary>
	/// Read in advanced mode only: full thrust while a finger is on the screen, none otherwise.
	/// </summary>
	public static float Thrust {
		get { return Input.touchCount > 0 ? 1f : 0f; }
	}

	/// <summary>
	/// The controller's action button, true in the frame it is pressed.
	/// </summary>
	public static bool ActionPressed { get; set; }

	/// <summary>
	/// The Advanced control mode chosen in the options, stored or changed: thrust comes from touch.
	/// </summary>
	public static bool isAdvancedControls {
		get { return OptionsManager.GetControlMode() == ControlMode.Advanced; }
	}

	private static bool connected;

	/// <summary>
	/// Set by the controller layer: attaching makes the controller the active device, detaching
	/// raises OnControllerDetached.
	/// </summary>
	public static bool controllerConnected {
		get { return connected; }
		set {
			if (value == connected)
				return;
			connected = value;
			if (connected) {
				if (OnActiveDeviceChanged != null)
					OnActiveDeviceChanged(OptionsManager.GetControlMode());
			} else if (OnControllerDetached != null) {
				OnControllerDetached();
			}
		}
	}

	private static int blockCount;

	public static bool AllowInput {
		get { return blockCount == 0; }
	}

	public static void BlockInput() {
		blockCount++;
	}

	public static void ReleaseInput() {
		if (blockCount > 0)
			blockCount--;
	}
}
