/// <summary>
/// Stored result of a league event. ProfileManager returns null for an event with no result.
/// </summary>
public enum EventResultType {
	None,
}
