/// <summary>
/// Control type stored by SettingsController as its int value.
/// </summary>
public enum ControlType {
	CLASSIC = 0,
}
