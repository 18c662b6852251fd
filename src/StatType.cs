/// <summary>
/// A plane stat that can be upgraded.
/// </summary>
public enum StatType
{
	Speed,
	Acceleration,
	Handling,
	Special,
}
