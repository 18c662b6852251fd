// Stand-in for the Unity engine: the UnityEngine.SocialPlatforms namespace, imported by the game but unused; one placeholder type keeps it alive.
namespace UnityEngine.SocialPlatforms
{
	// Unity's leaderboard interface; no member of it is used.
	public interface ILeaderboard
	{
	}
}
