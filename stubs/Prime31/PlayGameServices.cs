// Stand-in for Prime31's Play Game Services plugin: no Google account is signed in on this machine unless a test's call signs one in; answers come later, through GPGManager's events, one per request and in request order.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

#pragma warning disable 0067 // events the game listens to that this stand-in never raises

namespace Prime31
{
	public enum GPGLeaderboardTimeScope { ALL_TIME }

	public class GPGPlayerInfo
	{
		public string playerId;
		public string name;
		public string avatarUrl;
		public string avatarUrlHiRes;
		public string avatarUri;
	}

	public class GPGScore
	{
		public string leaderboardId;
		public string playerId;
		public string displayName;
		public string avatarUrl;
		public string avatarUrlHiRes;
		public long value;
		public long rank;
	}

	public static class PlayGameServices
	{
		private static GPGPlayerInfo account;      // the account on this device (tests only)
		private static GPGPlayerInfo localPlayer;  // set when authenticate succeeds
		private static readonly Dictionary<string, List<GPGScore>> boards = new Dictionary<string, List<GPGScore>>();
		private static readonly List<string> achievements = new List<string>();

		public static void authenticate()
		{
			GPGManager.Later(() => {
				if (account == null)
				{
					GPGManager.RaiseAuthenticationFailed("No Google account is signed in on this device");
					return;
				}
				localPlayer = account;
				GPGManager.RaiseAuthenticationSucceeded(localPlayer.playerId);
			});
		}

		// Null until authenticate has succeeded.
		public static GPGPlayerInfo getLocalPlayerInfo()
		{
			return localPlayer;
		}

		// The board keeps each player's latest score: the stand-in does not know a board's sort order.
		public static void submitScore(string leaderboardId, long score, string tag)
		{
			if (localPlayer == null)
			{
				Debug.Log("PlayGameServices: not signed in, score for " + leaderboardId + " not submitted");
				return;
			}
			Keep(leaderboardId, localPlayer.playerId, localPlayer.name, score);
		}

		public static void showLeaderboard(string leaderboardId)
		{
			Debug.Log("PlayGameServices: showing leaderboard " + leaderboardId);
		}

		// Signed in: the board's scores, ranked highest first (the service's default order). Otherwise a failure.
		public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
		{
			GPGManager.Later(() => {
				if (localPlayer == null)
				{
					GPGManager.RaiseLoadScoresFailed(leaderboardId, "Not signed in");
					return;
				}
				List<GPGScore> scores = new List<GPGScore>();
				List<GPGScore> board;
				if (boards.TryGetValue(leaderboardId, out board))
				{
					board.Sort((a, b) => b.value.CompareTo(a.value));
					for (int i = 0; i < board.Count; i++)
					{
						GPGScore s = board[i];
						scores.Add(new GPGScore {
							leaderboardId = leaderboardId, playerId = s.playerId, displayName = s.displayName,
							avatarUrl = s.avatarUrl, avatarUrlHiRes = s.avatarUrlHiRes, value = s.value, rank = i + 1
						});
					}
				}
				GPGManager.RaiseLoadScoresSucceeded(scores);
			});
		}

		// There is no image service on this machine, so profileImageLoadedAtPathEvent never comes.
		public static void loadProfileImageForUri(string uri)
		{
			Debug.Log("PlayGameServices: no profile image for " + uri);
		}

		public static void unlockAchievement(string achievementId, bool showsNotification)
		{
			if (localPlayer == null)
			{
				Debug.Log("PlayGameServices: not signed in, achievement " + achievementId + " not unlocked");
				return;
			}
			if (!achievements.Contains(achievementId)) achievements.Add(achievementId);
		}

		public static void showAchievements()
		{
			Debug.Log("PlayGameServices: showing achievements");
		}

		private static void Keep(string leaderboardId, string playerId, string name, long value)
		{
			List<GPGScore> board;
			if (!boards.TryGetValue(leaderboardId, out board)) boards[leaderboardId] = board = new List<GPGScore>();
			board.RemoveAll(s => s.playerId == playerId);
			board.Add(new GPGScore { leaderboardId = leaderboardId, playerId = playerId, displayName = name, avatarUrl = "", avatarUrlHiRes = "", value = value });
		}

		// Only tests call the members below.

		// Puts a Google account on this device: the next authenticate succeeds with it.
		public static void TestSignIn(string playerId, string name)
		{
			account = new GPGPlayerInfo { playerId = playerId, name = name, avatarUrl = "", avatarUrlHiRes = "", avatarUri = "" };
		}

		// The player signs out outside the game: the account goes and, if the game was signed in, userSignedOutEvent comes later.
		public static void TestSignOut()
		{
			bool wasSignedIn = localPlayer != null;
			account = null;
			localPlayer = null;
			if (wasSignedIn) GPGManager.Later(GPGManager.RaiseUserSignedOut);
		}

		// A friend's score on a board (replacing that friend's earlier one).
		public static void TestAddFriendScore(string leaderboardId, string playerId, string name, long value)
		{
			Keep(leaderboardId, playerId, name, value);
		}

		public static ReadOnlyCollection<string> TestUnlockedAchievements
		{
			get { return achievements.AsReadOnly(); }
		}

		// Back to a fresh machine: no account, no scores, no achievements (no event is raised).
		public static void TestReset()
		{
			account = null;
			localPlayer = null;
			boards.Clear();
			achievements.Clear();
		}
	}

	// The plugin's manager object: native answers arrive on it and are raised from its Update, a frame or so later.
	public class GPGManager : MonoBehaviour
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action userSignedOutEvent;
		public static event Action<List<GPGScore>> loadScoresSucceededEvent;
		public static event Action<string, string> loadScoresFailedEvent;
		public static event Action<string> profileImageLoadedAtPathEvent;

		private static GPGManager instance;
		private readonly Queue<Action> answers = new Queue<Action>();

		internal static void Later(Action answer)
		{
			if (instance == null)
			{
				GameObject go = new GameObject("GPGManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<GPGManager>();
			}
			instance.answers.Enqueue(answer);
		}

		// Answers queued while these run wait for the next frame.
		void Update()
		{
			for (int n = answers.Count; n > 0; n--) answers.Dequeue()();
		}

		internal static void RaiseAuthenticationSucceeded(string playerId)
		{
			if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId);
		}

		internal static void RaiseAuthenticationFailed(string error)
		{
			if (authenticationFailedEvent != null) authenticationFailedEvent(error);
		}

		internal static void RaiseUserSignedOut()
		{
			if (userSignedOutEvent != null) userSignedOutEvent();
		}

		internal static void RaiseLoadScoresSucceeded(List<GPGScore> scores)
		{
			if (loadScoresSucceededEvent != null) loadScoresSucceededEvent(scores);
		}

		internal static void RaiseLoadScoresFailed(string leaderboardId, string error)
		{
			if (loadScoresFailedEvent != null) loadScoresFailedEvent(leaderboardId, error);
		}
	}
}
