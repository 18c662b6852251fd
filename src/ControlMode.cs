/// <summary>
/// Steering input mode chosen in the options. Stored in PlayerPrefs as its int value, so members
/// keep their numbers.
/// </summary>
public enum ControlMode {
	Tap = 0,
	Tilt = 1,
	Advanced = 2,
}
