/// <summary>
/// Picks which of a control point's surfaces is used.
/// </summary>
public enum SurfaceType
{
	Flat,
	Solid,
	Tunnel,
	Transition,
}
