// Stand-in for the P31RestKit library: only its namespace is imported (LeaderboardGooglePlay.cs, SocialServiceEditor.cs, SocialServiceSteam.cs), and a namespace exists in a referenced assembly only with a public type.
namespace P31RestKit
{
	public static class P31RestKitNamespace
	{
	}
}
