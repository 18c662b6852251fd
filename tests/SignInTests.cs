using System.Collections.Generic;
using Prime31;
using UnityEngine;

// Sign-in through GameSocialController and the Play Game Services stand-in; achievements.
public class SignInTests
{
	public SignInTests() { Host.Reset(); PlayGameServices.TestReset(); AndroidBillingService.TestReset(); }

	[Fact]
	public void UserSignInTimesOutThenSucceedsAndSyncsLeaderboards()
	{
		League league = SocialScene.Build();
		Host.Run(0.1f);
		var results = new List<bool>();

		// The sign-in screen never comes back: the plugin's manager delivers no answer.
		GPGManager manager = Object.FindObjectOfType<GPGManager>();
		manager.enabled = false;
		GameSocialController.Instance.CheckAuthentication(ok => results.Add(ok));
		DialogManager.current.OnClick_Button2();
		Host.Run(14.9f);
		Assert.Empty(results);
		Host.Run(0.2f);
		Assert.Equal(new[] { false }, results);
		Assert.Equal(ServiceManager.Localise("SIGN_IN_FAILED"), DialogManager.current.title);
		DialogManager.current.OnClick_Button1();
		manager.enabled = true;
		Host.Step(0.02f);

		// With an account on the device the sign-in succeeds, then the boards sync.
		PlayGameServices.TestSignIn("me", "Me");
		PlayGameServices.TestAddFriendScore("lb.tt", "ann", "Ann", 52000);
		GameSocialController.Instance.CheckAuthentication(ok => results.Add(ok));
		DialogManager.current.OnClick_Button2();
		Host.Run(0.2f);
		Assert.Equal(new[] { false, true }, results);
		Assert.False(DialogManager.isOpen);
		Assert.Equal("me", GameSocialController.Instance.PlayerId);
		// The player has no avatar URL: nothing is left pending for it.
		Assert.Null(GameSocialController.Instance.GetPlayerData("me").avatarLocation);
		Assert.Equal("ann", ProfileManager.GetFriendEventHighscoreId(league, league.events[0]));
		Assert.NotNull(LeaderboardController.Instance.GetLeaderboard(league, league.events[1]));

		// Signed in, the check answers at once.
		GameSocialController.Instance.CheckAuthentication(ok => results.Add(ok));
		Assert.Equal(new[] { false, true, true }, results);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void DeclinedPendingAndResumedSignIns()
	{
		League league = SocialScene.Build();
		Host.Run(0.1f);
		var results = new List<bool>();

		// Declined: never called back, and no timeout runs.
		GameSocialController.Instance.CheckAuthentication(ok => results.Add(ok));
		DialogManager.current.OnClick_Button1();
		Host.Run(16f);
		Assert.Empty(results);

		// Confirmed without an account: a second request while the first is pending fails at once,
		// the first fails when the service answers.
		GameSocialController.Instance.CheckAuthentication(ok => results.Add(ok));
		DialogManager.current.OnClick_Button2();
		GameSocialController.Instance.CheckAuthentication(ok => results.Add(ok));
		Assert.Equal(new[] { false }, results);
		Host.Run(0.1f);
		Assert.Equal(new[] { false, false }, results);
		DialogManager.current.OnClick_Button1();

		// A resume within two minutes of the last attempt does not sign in; a later one does.
		PlayGameServices.TestSignIn("me", "Me");
		Host.Pause(false);
		Host.Run(0.1f);
		Assert.False(GameSocialController.Instance.isAuthenticated);
		Host.Run(104f);
		Host.Pause(false);
		Host.Run(0.1f);
		Assert.True(GameSocialController.Instance.isAuthenticated);

		// Resumed while signed in, the boards sync again.
		PlayGameServices.TestAddFriendScore("lb.te", "bob", "Bob", 90000);
		Host.Pause(false);
		Host.Run(0.2f);
		Assert.Equal(900f, ProfileManager.GetFriendEventHighscoreValue(league, league.events[1]));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BoughtPlaneUnlocksAchievementThroughTheService()
	{
		GameSettings settings = ShopScene.Build();
		PlayGameServices.TestSignIn("me", "Me");
		SocialScene.Build(settings);
		AchievementController.Instance.vehicleUnlocked = new Achievement { achievementId = "ach.plane" };
		Vehicle plane = ShopScene.Plane(settings, "p1", 300);
		ShopService.AddSoftCurrency(500);
		Host.Run(0.1f);

		ShopService.Purchase(plane, ok => { });
		DialogManager.current.OnClick_Button2();
		Assert.True(ProfileManager.isVehicleUnlocked(plane));
		Assert.Equal(new[] { "ach.plane" }, PlayGameServices.TestUnlockedAchievements);
		Assert.Empty(Host.Exceptions);
	}
}
