using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

// Sharing a result to Facebook and Twitter, logging in first when there is no session.
public class SharingTests : IDisposable
{
	public SharingTests()
	{
		Host.Reset();
		FacebookCombo.TestReset();
		TwitterCombo.TestReset();
		FacebookController.onConnection = null;
		StringTableManager.loaded = false;
		Localization.language = null;
	}

	public void Dispose()
	{
		Localization.language = null;
		FacebookController.onConnection = null;
	}

	// The shipped English texts, the settings with the app's link, and a time trial on the track "Ring".
	static TimeTrialEvent Scene()
	{
		SceneBuilder.AddStringTables(new GameObject("strings"));
		new GameObject("Services").AddComponent<ServiceManager>().settings = new GameSettings { appUrl = "https://example.com/app" };
		ServiceManager.RefreshLanguage();
		return new TimeTrialEvent { track = new GameObject("Ring").AddComponent<Track>() };
	}

	[Fact]
	public void FacebookLogsInBeforePostingAndPutsTrackTypeAndResultInEachMessagesOrder()
	{
		TimeTrialEvent e = Scene();
		FacebookController facebook = new GameObject("Facebook").AddComponent<FacebookController>();
		var results = new List<bool>();
		var connections = new List<bool>();
		FacebookController.onConnection = connected => connections.Add(connected);

		// No account on the device: the login fails and the caller hears it; nothing is posted.
		facebook.PostMessage("title", "text", ok => results.Add(ok));
		Assert.Equal(new[] { false }, results);
		Assert.Empty(FacebookCombo.TestPosts);
		Assert.False(DialogManager.isOpen);

		// With an account: log in, then post; the caller hears once, after the post.
		FacebookCombo.TestSignIn();
		facebook.PostMessage("title", "text", ok => results.Add(ok));
		Assert.Equal(new[] { false, true }, results);
		Assert.Equal(new[] { true }, connections);
		Assert.True(facebook.isConnected);
		Assert.False(DialogManager.isOpen);

		// Already connected: the king post and the race post go out at once, each in its own order.
		facebook.KingPost(e, "0:41.50s");
		facebook.PostRacePost(e, "0:41.50s");
		List<Dictionary<string, string>> posts = FacebookCombo.TestPosts;
		Assert.Equal(3, posts.Count);
		Assert.Equal("Hover Racing", posts[1]["name"]);
		Assert.Equal("https://example.com/app", posts[1]["link"]);
		Assert.Equal("I am the king of Ring in Time trial with 0:41.50s!", posts[1]["caption"]);
		Assert.Equal("I scored 0:41.50s on Ring in Time trial.", posts[2]["caption"]);
		Assert.Equal(new[] { true }, connections);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TwitterLogsInThenTweetsOnConfirmAndReportsCancelAndFailedLogin()
	{
		TimeTrialEvent e = Scene();
		TwitterController twitter = new GameObject("Twitter").AddComponent<TwitterController>();
		var results = new List<bool>();

		// No account: the failed login reaches the caller and no dialog stays open.
		twitter.Post("text", ok => results.Add(ok));
		Assert.Equal(new[] { false }, results);
		Assert.False(DialogManager.isOpen);

		// With an account: login, then a confirm dialog with the text; Tweet posts it.
		TwitterCombo.TestSignIn("racer");
		twitter.KingPost(e, "0:41.50s");
		Assert.True(twitter.isConnected);
		Assert.Equal("King of Ring in Time trial with 0:41.50s!", DialogManager.current.message);
		DialogManager.current.OnClick_Button1();
		Assert.False(DialogManager.isOpen);

		// Logged in: the race post asks at once; Cancel reports false and posts nothing.
		twitter.Post("text", ok => results.Add(ok));
		DialogManager.current.OnClick_Button2();
		Assert.Equal(new[] { false, false }, results);
		Assert.False(DialogManager.isOpen);
		twitter.PostRacePost(e, "0:41.50s");
		DialogManager.current.OnClick_Button1();
		Assert.Equal(new[] { "King of Ring in Time trial with 0:41.50s!", "Scored 0:41.50s on Ring in Time trial." }, TwitterCombo.TestPosts);
		Assert.False(DialogManager.isOpen);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OfflineSharingAnswersFalseAtOnceWithoutDialogs()
	{
		Scene();
		FacebookController facebook = new GameObject("Facebook").AddComponent<FacebookController>();
		TwitterController twitter = new GameObject("Twitter").AddComponent<TwitterController>();
		FacebookCombo.TestSignIn();
		TwitterCombo.TestSignIn("racer");
		Host.SetInternetReachability(NetworkReachability.NotReachable);
		var results = new List<bool>();
		facebook.PostMessage("title", "text", ok => results.Add(ok));
		twitter.Post("text", ok => results.Add(ok));
		Assert.Equal(new[] { false, false }, results);
		Assert.False(DialogManager.isOpen);
		Assert.False(facebook.isConnected);
		Assert.Empty(FacebookCombo.TestPosts);
		Assert.Empty(Host.Exceptions);
	}
}
