/// <summary>
/// The kinds of league event.
/// </summary>
public enum RaceEventType {
	ClassicRace,
	TimeTrial,
	TimeExtension,
}
