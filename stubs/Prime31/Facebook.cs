// Stand-in for Prime31's Facebook plugin: no session on this machine, so login reports failure unless a test's call signs in; dialogs while a session is open are recorded and reported done. Answers come within the call.
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0067 // events the game listens to that this stand-in never raises

namespace Prime31
{
	public enum FacebookSessionDefaultAudience { Everyone }

	public class P31Error
	{
		public string message;

		internal P31Error(string message)
		{
			this.message = message;
		}

		public override string ToString()
		{
			return message;
		}
	}

	public class FacebookFriendsResult
	{
		public List<string> data = new List<string>();
	}

	public static class FacebookCombo
	{
		private static bool hasAccount;  // a Facebook account on this device (tests only)
		private static bool sessionOpen;
		private static readonly List<object> permissions = new List<object>();
		private static readonly List<Dictionary<string, string>> posts = new List<Dictionary<string, string>>();

		public static void init()
		{
			Debug.Log("FacebookCombo: initialised");
		}

		public static bool isSessionValid()
		{
			return sessionOpen;
		}

		public static List<object> getSessionPermissions()
		{
			return new List<object>(permissions);
		}

		public static void login()
		{
			if (!hasAccount)
			{
				FacebookManager.RaiseLoginFailed(new P31Error("No Facebook account on this device"));
				return;
			}
			sessionOpen = true;
			if (!permissions.Contains("basic_info")) permissions.Add("basic_info");
			FacebookManager.RaisePreLoginSucceeded();
			FacebookManager.RaiseSessionOpened();
		}

		public static void logout()
		{
			sessionOpen = false;
			permissions.Clear();
		}

		public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
		{
			if (!sessionOpen)
			{
				FacebookManager.RaiseReauthorizationFailed(new P31Error("No open session"));
				return;
			}
			foreach (string p in permissions)
			{
				// Every requested permission is granted at once, with no prompt the player could
				// decline; FacebookCombo.permissions names the static field because the parameter
				// hides it.
				if (!FacebookCombo.permissions.Contains(p)) FacebookCombo.permissions.Add(p);
			}
			FacebookManager.RaiseReauthorizationSucceeded();
		}

		public static void showDialog(string dialogType, Dictionary<string, string> options)
		{
			if (!sessionOpen)
			{
				FacebookManager.RaiseDialogFailed(new P31Error("No open session"));
				return;
			}
			posts.Add(new Dictionary<string, string>(options ?? new Dictionary<string, string>()));
			Debug.Log("FacebookCombo: " + dialogType + " dialog posted");
			// The post id is the number of dialogs recorded so far (the first dialog gives
			// post_id=1), not an id from Facebook.
			FacebookManager.RaiseDialogCompletedWithUrl("fbconnect://success?post_id=" + posts.Count);
		}

		// Only tests call the members below.

		// Puts a Facebook account on this device: login then opens a session.
		public static void TestSignIn()
		{
			hasAccount = true;
		}

		// The options of each dialog shown while a session was open, oldest first.
		public static List<Dictionary<string, string>> TestPosts
		{
			get { return new List<Dictionary<string, string>>(posts); }
		}

		public static void TestReset()
		{
			hasAccount = false;
			sessionOpen = false;
			permissions.Clear();
			posts.Clear();
		}
	}

	public class Facebook
	{
		private static readonly Facebook mInstance = new Facebook();

		public static Facebook instance
		{
			get { return mInstance; }
		}

		// The friend list is empty: no friends are known on this machine.
		public void getFriends(Action<string, FacebookFriendsResult> completionHandler)
		{
			if (completionHandler == null) return;
			if (!FacebookCombo.isSessionValid())
				completionHandler("No open session", null);
			else
				completionHandler(null, new FacebookFriendsResult());
		}
	}

	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action preLoginSucceededEvent;
		public static event Action<P31Error> loginFailedEvent;
		public static event Action reauthorizationSucceededEvent;
		public static event Action<P31Error> reauthorizationFailedEvent;
		public static event Action<string> dialogCompletedWithUrlEvent;
		public static event Action<P31Error> dialogFailedEvent;
		public static event Action<object> graphRequestCompletedEvent;
		public static event Action<P31Error> graphRequestFailedEvent;
		public static event Action<bool> facebookComposerCompletedEvent;
		public static event Action<Dictionary<string, object>> shareDialogSucceededEvent;
		public static event Action<P31Error> shareDialogFailedEvent;

		internal static void RaiseSessionOpened() { if (sessionOpenedEvent != null) sessionOpenedEvent(); }
		internal static void RaisePreLoginSucceeded() { if (preLoginSucceededEvent != null) preLoginSucceededEvent(); }
		internal static void RaiseLoginFailed(P31Error error) { if (loginFailedEvent != null) loginFailedEvent(error); }
		internal static void RaiseReauthorizationSucceeded() { if (reauthorizationSucceededEvent != null) reauthorizationSucceededEvent(); }
		internal static void RaiseReauthorizationFailed(P31Error error) { if (reauthorizationFailedEvent != null) reauthorizationFailedEvent(error); }
		internal static void RaiseDialogCompletedWithUrl(string url) { if (dialogCompletedWithUrlEvent != null) dialogCompletedWithUrlEvent(url); }
		internal static void RaiseDialogFailed(P31Error error) { if (dialogFailedEvent != null) dialogFailedEvent(error); }
	}
}
