/*
 * Exercises the saved player profile. One test writes coins, the league, an unlocked plane, the
 * active plane, an event result and a friend highscore, commits them, restarts the host and reads
 * each value back. Another checks that an event keeps its best star count and that quit runs leave
 * no record. A third fixes the text formats for time, distance and coins. The constructor resets
 * the host and billing state, so each test starts from an empty profile.
 */
using UnityEngine;

// The player's profile in PlayerPrefs: progress, planes and results survive a restart.
public class ProfileTests
{
	public ProfileTests() { Host.Reset(); AndroidBillingService.TestReset(); }

	[Fact]
	public void ProgressSurvivesRestartAfterCommit()
	{
		GameSettings settings = ShopScene.Build();
		Vehicle plane = ShopScene.Plane(settings, "p1", 300);
		League league = settings.leagues[0];
		PlayState.current.activeLeague = league;
		// Adding a negative amount subtracts, so 120 - 20 leaves the 100 checked after the
		// restart.
		ShopService.AddSoftCurrency(120);
		ShopService.AddSoftCurrency(-20);
		ProfileManager.SetCurrentLeague(league);
		ProfileManager.UnlockVehicle(plane);
		PlayState.current.SetActiveVehicle(plane);
		PlayState.current.SetEventResult(new EventResult { league = league, leagueEvent = league.events[1], normal = 0.66f });
		ProfileManager.SetFriendEventHighscore(league, league.events[1], "id7", "Ann", 41.5f);
		// Commit runs before Host.Restart, and the read-back below depends on that order.
		ProfileManager.Commit();

		Host.Restart();
		// The services are rebuilt with the same settings object, so lookups can return the very
		// league and plane that Assert.Same compares.
		new GameObject("Services").AddComponent<ServiceManager>().settings = settings;
		Assert.Equal(100, ShopService.GetSoftCurrency());
		Assert.Same(league, ProfileManager.GetCurrentLeague());
		Assert.Same(plane, ProfileManager.GetCurrentVehicle(league));
		Assert.True(ProfileManager.isVehicleUnlocked(plane));
		Assert.Equal((EventResultType)2, ProfileManager.GetEventResult(league, league.events[1]));
		// Only the 0.66 result on the second event is recorded, giving 2 stars out of a maximum of
		// 6 across the league's two events.
		Assert.Equal(2, ProfileManager.GetStarTotal());
		Assert.Equal(6, ProfileManager.GetStarMax());
		Assert.Equal("Ann", ProfileManager.GetFriendEventHighscoreName(league, league.events[1]));
		Assert.Equal(41.5f, ProfileManager.GetFriendEventHighscoreValue(league, league.events[1]));
	}

	[Fact]
	public void ResultsKeepTheBestStarsAndQuitRunsAreNotRecorded()
	{
		GameSettings settings = ShopScene.Build();
		League league = settings.leagues[0];
		AbstractEvent first = league.events[0], second = league.events[1];
		// With nothing played, only the first event of the default league is open, while the
		// second event and an unknown league stay locked.
		Assert.True(ProfileManager.isEventUnlocked(league, first));
		Assert.False(ProfileManager.isEventUnlocked(league, second));
		Assert.False(ProfileManager.isLeagueUnlocked(new League { id = "l2" }));

		// A quit run is dropped even with a perfect score: the event stays unplayed and its result
		// is null.
		PlayState.current.SetEventResult(new EventResult { league = league, leagueEvent = second, normal = 1f, wasQuit = true });
		Assert.False(ProfileManager.isEventPlayed(league, second));
		Assert.Null(ProfileManager.GetEventResult(league, second));

		// A zero score marks the event as played with result None, which does not count as
		// complete.
		PlayState.current.SetEventResult(new EventResult { league = league, leagueEvent = first, normal = 0f });
		Assert.True(ProfileManager.isEventPlayed(league, first));
		Assert.Equal(EventResultType.None, ProfileManager.GetEventResult(league, first));
		Assert.False(ProfileManager.isEventComplete(league, first));

		// A 1.0 run followed by a 0.33 run still totals 3 stars, so a worse later result never
		// lowers the best.
		PlayState.current.SetEventResult(new EventResult { league = league, leagueEvent = first, normal = 1f });
		PlayState.current.SetEventResult(new EventResult { league = league, leagueEvent = first, normal = 0.33f });
		Assert.Equal(3, ProfileManager.GetStarTotal(league));
		Assert.True(ProfileManager.isEventComplete(league, first));
	}

	[Fact]
	public void FormatsTimeDistanceAndCoins()
	{
		// Minutes come first, then seconds to two decimals with an s suffix, so 65.43 becomes
		// 1:05.43s. Distance drops the fraction, so 1234.7 gives 1234m, and coins get a comma
		// thousands separator.
		Assert.Equal("1:05.43s", AbstractEvent.FormatTime(65.43f));
		Assert.Equal("0:59.99s", AbstractEvent.FormatTime(59.99f));
		Assert.Equal("1234m", AbstractEvent.FormatDistance(1234.7f));
		Assert.Equal("12,500", new GameSettings().formatSoftCurrency(12500));
	}
}
