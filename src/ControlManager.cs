using System;
using UnityEngine;

/// <summary>
/// The game's input state: steering, thrust and the action press read by DeviceControls, and the
/// input block used by menus. Each BlockInput is paired with one ReleaseInput.
/// </summary>
public static class ControlManager {
	public static event Action<ControlMode> OnActiveDeviceChanged;
	public static event Action OnControllerDetatched;

	public static float Turn { get; set; }
	public static float Thrust { get; set; }
	public static bool ActionPressed { get; set; }
	public static bool isAdvancedControls { get; set; }
	public static bool controllerConnected { get; set; }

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
