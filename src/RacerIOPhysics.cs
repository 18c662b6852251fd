/// <summary>
/// Physics settings of the racers.
/// </summary>
public static class RacerIOPhysics
{
	/// <summary>
	/// Unity layer indices.
	/// </summary>
	public enum Layer {
		Default = 0,
	}
}
