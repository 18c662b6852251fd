// Stand-in for the Zenrodor library: only its namespace is imported (Track.cs), and a namespace exists in a referenced assembly only with a public type.
namespace Zenrodor
{
	public static class ZenrodorNamespace
	{
	}
}
