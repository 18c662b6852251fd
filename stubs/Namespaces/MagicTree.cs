// Stand-in for the MagicTree library: only its namespace is imported (Track.cs, TrackControlPoint.cs), and a namespace exists in a referenced assembly only with a public type.
namespace MagicTree
{
	public static class MagicTreeNamespace
	{
	}
}
