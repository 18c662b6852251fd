using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

// Leaderboards through LeaderboardController and the Play Game Services stand-in: local bests,
// friends' scores, king status, the leaderboard list; the editor service's made-up board.
public class LeaderboardTests
{
	public LeaderboardTests() { Host.Reset(); PlayGameServices.TestReset(); }

	static bool Submit(League league, AbstractEvent e, float value)
	{
		bool isNew;
		LeaderboardController.Instance.Submit(new EventResult { league = league, leagueEvent = e, leaderboardValue = value }, out isNew);
		return isNew;
	}

	[Fact]
	public void SubmittedResultBecomesLocalBestOnlyWhenBetterInEventOrder()
	{
		League league = SocialScene.Build();
		AbstractEvent trial = league.events[0], extension = league.events[1];

		// A time trial ranks the lowest time first; a tie is not better.
		Assert.True(Submit(league, trial, 50f));
		Assert.False(Submit(league, trial, 55f));
		Assert.True(Submit(league, trial, 45f));
		Assert.False(Submit(league, trial, 45f));
		Assert.Equal(45f, ProfileManager.GetEventHighscore(league, trial));
		// A time extension ranks the longest distance first.
		Assert.True(Submit(league, extension, 1200f));
		Assert.False(Submit(league, extension, 1100f));
		Assert.Equal(1200f, ProfileManager.GetEventHighscore(league, extension));

		// Not signed in: the syncs the submits started fail, and the queue empties.
		Host.Run(0.2f);
		Assert.False(LeaderboardController.Instance.isSyncingEvent(league, trial));
		Assert.Null(LeaderboardController.Instance.GetLeaderboard(league, trial));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SyncFillsBoardKeepsBestFriendScoreAndDecidesKing()
	{
		PlayGameServices.TestSignIn("me", "Me");
		PlayGameServices.TestAddFriendScore("lb.tt", "ann", "Ann", 52000);
		PlayGameServices.TestAddFriendScore("lb.tt", "bob", "Bob", 48000);
		League league = SocialScene.Build();
		AbstractEvent trial = league.events[0];

		// The launch sign-in succeeds and syncs every board.
		Host.Run(0.2f);
		Assert.Equal(2, LeaderboardController.Instance.GetLeaderboard(league, trial).entries.Count);
		Assert.Equal(48f, ProfileManager.GetFriendEventHighscoreValue(league, trial));
		Assert.Equal("Bob", ProfileManager.GetFriendEventHighscoreName(league, trial));
		Assert.False(LeaderboardController.Instance.isKing(league, trial));

		// A time better than Bob's reaches the board: the player is king.
		Submit(league, trial, 46.5f);
		Host.Run(0.2f);
		Assert.Equal(46.5f, LeaderboardController.Instance.GetLeaderboard(league, trial).entries["me"].value);
		Assert.True(LeaderboardController.Instance.isKing(league, trial));

		// Ann beats it: the next sync makes hers the friend best.
		PlayGameServices.TestAddFriendScore("lb.tt", "ann", "Ann", 45000);
		LeaderboardController.Instance.SyncAll();
		Host.Run(0.2f);
		Assert.Equal("ann", ProfileManager.GetFriendEventHighscoreId(league, trial));
		Assert.False(LeaderboardController.Instance.isKing(league, trial));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SyncTakesServerBestOnlyWithoutLocalOneAndFailedLoadsStillComplete()
	{
		// 1500 m reached on another device.
		PlayGameServices.TestSignIn("me", "Me");
		PlayGameServices.TestAddFriendScore("lb.te", "me", "Me", 150000);
		League league = SocialScene.Build();
		AbstractEvent extension = league.events[1];
		var completed = new List<string>();
		Action<League, AbstractEvent> onComplete = (l, e) => completed.Add(e.id);
		LeaderboardController.onSyncComplete += onComplete;
		Host.Run(0.2f);
		Assert.Equal(1500f, ProfileManager.GetEventHighscore(league, extension));
		Assert.False(LeaderboardController.Instance.isKing(league, league.events[0]));
		Assert.True(LeaderboardController.Instance.isKing(league, extension));

		// The server holds a worse score than the local best: the board shows the local one.
		Submit(league, extension, 1700f);
		PlayGameServices.TestAddFriendScore("lb.te", "me", "Me", 120000);
		LeaderboardController.Instance.Sync(league, extension);
		Host.Run(0.2f);
		Assert.Equal(1700f, LeaderboardController.Instance.GetLeaderboard(league, extension).entries["me"].value);
		Assert.Equal(1700f, ProfileManager.GetEventHighscore(league, extension));

		// Signed out, every load fails yet each event completes, and the boards are kept.
		completed.Clear();
		PlayGameServices.TestSignOut();
		LeaderboardController.Instance.SyncAll();
		Host.Run(0.2f);
		LeaderboardController.onSyncComplete -= onComplete;
		Assert.Equal(new[] { "tt", "te" }, completed);
		Assert.NotNull(LeaderboardController.Instance.GetLeaderboard(league, extension));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LeaderboardListShowsTheRows()
	{
		PlayGameServices.TestSignIn("me", "Me");
		PlayGameServices.TestAddFriendScore("lb.te", "ann", "Ann", 150000);
		PlayGameServices.TestAddFriendScore("lb.te", "bob", "Bob", 90000);
		League league = SocialScene.Build();
		PlayState.current.activeLeague = league;
		PlayState.current.activeEvent = league.events[1];
		Host.Run(0.2f);

		UILeaderboardController list = SceneBuilder.BuildLeaderboardList();
		list.StartCoroutine(list.Show(null));
		Host.Run(1.1f);
		Assert.True(list.panel.enabled);
		UILeaderboardEntry[] rows = list.grid.GetComponentsInChildren<UILeaderboardEntry>();
		Assert.Equal(2, rows.Length);
		var names = new List<string>();
		foreach (UILeaderboardEntry row in rows)
		{
			ControlNumberLabel[] numbers = row.GetComponentsInChildren<ControlNumberLabel>();
			names.Add(Array.Find(row.GetComponentsInChildren<ControlLabel>(), l => !(l is ControlNumberLabel)).text + " " + numbers[0].value + " " + numbers[1].value);
		}
		Assert.Equal(new[] { "Ann 1 1500", "Bob 2 900" }, names);
		Assert.Equal(-105f, rows[1].transform.localPosition.y - rows[0].transform.localPosition.y);

		// Shown again, the rows come back from the pool.
		list.Clear();
		list.StartCoroutine(list.Show(null));
		Host.Run(1.1f);
		Assert.Equal(rows, list.grid.GetComponentsInChildren<UILeaderboardEntry>());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EditorServiceMakesUpItsBoardOnce()
	{
		League league = SocialScene.Build();
		AbstractEvent trial = league.events[0];
		var service = new LeaderboardEditor();
		int completed = 0;
		service.onSyncAllComplete += () => completed++;

		service.Sync(league, trial);
		Leaderboard board = service.Get("lb.tt");
		Assert.Equal(25, board.entries.Count);
		foreach (LeaderboardEntry entry in board.entries.Values)
		{
			Assert.InRange(entry.value, 1f, 100f);
			Assert.InRange(entry.rank, 1, 999);
		}
		Assert.Equal("24", board.entries["24"].playerId);
		service.Sync(league, trial);
		Assert.Same(board, service.Get("lb.tt"));
		Assert.Equal(2, completed);
		Assert.Null(service.Get("lb.te"));
	}
}

// What the scene and the settings asset hold for the leaderboard and sign-in flows.
static class SocialScene
{
	// A league of a time trial and a time extension, each with its own board, and the services that sign in
	// and sync. With shop settings given, its league gives way to this one.
	public static League Build(GameSettings settings = null)
	{
		var league = new League { id = "l1", isDefault = true };
		league.events.Add(new TimeTrialEvent { id = "tt", leaderboardId = "lb.tt" });
		league.events.Add(new TimeExtensionEvent { id = "te", leaderboardId = "lb.te" });
		if (settings == null)
		{
			settings = new GameSettings();
			var services = new GameObject("Services");
			SceneBuilder.AddStringTables(services);
			services.AddComponent<ServiceManager>().settings = settings;
		}
		settings.leagues.Clear();
		settings.leagues.Add(league);
		var go = new GameObject("Social");
		go.AddComponent<GameSocialController>();
		go.AddComponent<LeaderboardController>();
		return league;
	}
}
