// Stand-in for Prime31's Twitter plugin: no account on this machine, so login reports failure unless a test's call signs in; status updates while logged in are recorded and reported done. Answers come within the call.
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0067 // events the game listens to that this stand-in never raises

namespace Prime31
{
	public static class TwitterCombo
	{
		private static string account;  // the Twitter user on this device (tests only)
		private static bool loggedIn;
		private static readonly List<string> posts = new List<string>();

		public static void init(string consumerKey, string consumerSecret)
		{
			Debug.Log("TwitterCombo: initialised");
		}

		public static bool isLoggedIn()
		{
			return loggedIn;
		}

		public static void showLoginDialog()
		{
			if (account == null)
			{
				TwitterManager.RaiseLoginFailed("No Twitter account on this device");
				return;
			}
			loggedIn = true;
			TwitterManager.RaiseLoginSucceeded(account);
		}

		public static void logout()
		{
			loggedIn = false;
		}

		public static void postStatusUpdate(string status)
		{
			if (!loggedIn)
			{
				TwitterManager.RaiseRequestDidFail("Not logged in");
				return;
			}
			posts.Add(status);
			TwitterManager.RaiseRequestDidFinish(new Dictionary<string, object> { { "text", status } });
		}

		// Only tests call the members below.

		// Puts a Twitter account on this device: the login dialog then logs it in.
		public static void TestSignIn(string username)
		{
			account = username;
		}

		// Each status posted while logged in, oldest first.
		public static List<string> TestPosts
		{
			get { return new List<string>(posts); }
		}

		public static void TestReset()
		{
			account = null;
			loggedIn = false;
			posts.Clear();
		}
	}

	public static class TwitterManager
	{
		public static event Action<string> loginSucceededEvent;
		public static event Action<string> loginFailedEvent;
		public static event Action<object> requestDidFinishEvent;
		public static event Action<string> requestDidFailEvent;
		public static event Action<bool> tweetSheetCompletedEvent;

		internal static void RaiseLoginSucceeded(string username) { if (loginSucceededEvent != null) loginSucceededEvent(username); }
		internal static void RaiseLoginFailed(string error) { if (loginFailedEvent != null) loginFailedEvent(error); }
		internal static void RaiseRequestDidFinish(object result) { if (requestDidFinishEvent != null) requestDidFinishEvent(result); }
		internal static void RaiseRequestDidFail(string error) { if (requestDidFailEvent != null) requestDidFailEvent(error); }
	}
}
