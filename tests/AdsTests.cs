using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Rewarded video, interstitial and more games, Upsight dimensions and rewards.
public class AdsTests
{
	readonly SponsorPay.SponsorPayPlugin fyberPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;

	public AdsTests() { Host.Reset(); fyberPlugin.TestReset(); Prime31.Chartboost.TestReset(); Upsight.TestReset(); }

	static int VideoRequests()
	{
		return Host.Log.Count(line => line.Contains("SponsorPay: video offers"));
	}

	[Fact]
	public void RewardedVideoWithNoFillAnswersFalseAndRequestsAnotherAndAFilledOneAnswersTrueOnce()
	{
		var go = new GameObject("Ads");
		AdController ads = go.AddComponent<AdController>();
		go.AddComponent<MyFyberManager>();
		Host.Step(0.02f);
		var results = new List<bool>();

		// The server gets an offer; the failed show's request brings it to the device.
		Assert.False(ads.CanShowRewardedVideo());
		fyberPlugin.TestFillVideo();
		ads.ShowRewardedVideo(ok => results.Add(ok));
		Assert.Equal(new[] { false }, results);
		Assert.True(ads.CanShowRewardedVideo());

		ads.ShowRewardedVideo(ok => results.Add(ok));
		Assert.False(ads.CanShowRewardedVideo());
		ads.ShowRewardedVideo(ok => results.Add(ok));
		Assert.Equal(new[] { false, true, false }, results);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void FyberRetriesAnEmptyAnswerTwiceThenReportsFailureAndTheCountKeepsUntilASuccess()
	{
		var go = new GameObject("Ads");
		AdController ads = go.AddComponent<AdController>();
		MyFyberManager fyber = go.AddComponent<MyFyberManager>();
		Host.Step(0.02f);
		int failures = 0;
		var ready = new List<bool>();

		// Three requests, then one failure report; the ready listener is dropped with it.
		fyber.onFailedToFindAd = () => failures++;
		fyber.onVideoReadyStateChanged = r => ready.Add(r);
		ads.CacheVideo();
		Assert.Equal(3, VideoRequests());
		Assert.Equal(1, failures);
		Assert.Null(fyber.onVideoReadyStateChanged);

		// The spent retries are not given back: the next empty answer fails at once.
		fyber.onFailedToFindAd = () => failures++;
		ads.CacheVideo();
		Assert.Equal(4, VideoRequests());
		Assert.Equal(2, failures);

		// A found video tells the ready listener once and drops the failure listener; while it waits, no request goes out.
		fyberPlugin.TestFillVideo();
		fyber.onFailedToFindAd = () => failures++;
		fyber.onVideoReadyStateChanged = r => ready.Add(r);
		ads.CacheVideo();
		ads.CacheVideo();
		Assert.Equal(5, VideoRequests());
		Assert.Equal(new[] { true }, ready);
		Assert.Null(fyber.onFailedToFindAd);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void InterstitialPathsCallBackAndTheChartboostOneRecachesAndAsksUpsight()
	{
		var go = new GameObject("Ads");
		MyFyberManager fyber = go.AddComponent<MyFyberManager>();
		ChartboostController chartboost = go.AddComponent<ChartboostController>();
		go.AddComponent<UpsightController>();
		Host.Step(0.02f);

		// Fyber's interstitial: none loaded calls back at once and requests one; a loaded one calls back on close.
		int calls = 0;
		fyberPlugin.TestFillInterstitial();
		fyber.ShowInterstitial(() => calls++);
		Assert.Equal(1, calls);
		fyber.ShowInterstitial(() => calls++);
		Assert.Equal(2, calls);

		// Chartboost's interstitial plays a Fyber video; when it ends the location is cached again and
		// Upsight's menu content (no language chosen) is requested.
		fyberPlugin.TestFillVideo();
		fyber.RequestVideoAd();
		Prime31.Chartboost.TestFillInterstitial("menu");
		Upsight.TestFillReward("reentered_menu_", 25);
		Assert.False(chartboost.isCachedInterstital("menu"));
		chartboost.ShowInterstital("menu");
		Assert.True(chartboost.isCachedInterstital("menu"));
		Assert.Equal(25, ShopService.GetSoftCurrency());
		Assert.False(fyber.videoReady);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ChartboostVideoAndMoreGamesAnswerFalseAndCacheWhenNothingIsReady()
	{
		ChartboostController chartboost = new GameObject("Ads").AddComponent<ChartboostController>();
		Host.Step(0.02f);
		var results = new List<bool>();

		// The first show finds nothing cached: false, and its cache request takes the server's video.
		Prime31.Chartboost.TestFillRewardedVideo("fuel");
		chartboost.ShowVideo("fuel", ok => results.Add(ok));
		Assert.True(chartboost.isCachedVideo("fuel"));
		chartboost.ShowVideo("fuel", ok => results.Add(ok));
		chartboost.ShowVideo("fuel", ok => results.Add(ok));
		Assert.Equal(new[] { false, true, false }, results);

		// More games: the page cached at start shows once; then it is asked for again.
		Host.Reset();
		Prime31.Chartboost.TestFillMoreApps("None");
		chartboost = new GameObject("Ads").AddComponent<ChartboostController>();
		Assert.True(chartboost.ShowMoreGames());
		Assert.False(chartboost.ShowMoreGames());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void UpsightKeepsItsDimensionsAndAppliesARewardForTheLanguagesPlacementOnce()
	{
		PlayerPrefs.SetInt("UpDiWin", 3);
		PlayerPrefs.SetInt("UpDiLev", 4);
		UpsightController upsight = new GameObject("Upsight").AddComponent<UpsightController>();
		Host.Step(0.02f);

		// A loss after three wins starts a losing streak; a win after losses starts over at one.
		upsight.EndedLevel(false);
		Assert.Equal(-1, PlayerPrefs.GetInt("UpDiWin"));
		upsight.EndedLevel(false);
		upsight.EndedLevel(true);
		Assert.Equal(1, PlayerPrefs.GetInt("UpDiWin"));
		upsight.ReachLevel(2);
		Assert.Equal(4, PlayerPrefs.GetInt("UpDiLev"));
		upsight.ReachLevel(6);
		Assert.Equal(6, PlayerPrefs.GetInt("UpDiLev"));
		upsight.BoughtIAP(500);
		upsight.BoughtIAP(500);
		upsight.BoughtPlane();
		upsight.UpgradedPlane();
		Assert.Equal(1000, PlayerPrefs.GetInt("UpDiIap"));
		Assert.Equal(1, PlayerPrefs.GetInt("UpDiPla"));
		Assert.Equal(1, PlayerPrefs.GetInt("UpDiUpg"));

		upsight.ChangedLanguage("Brazilian Portuguese");
		Upsight.TestFillReward("shop_brazilian_portuguese", 40);
		upsight.RequestContent("shop");
		upsight.RequestContent("shop");
		Assert.Equal(40, ShopService.GetSoftCurrency());

		// After a restart the new controller alone applies the reward.
		Host.Reset();
		upsight = new GameObject("Upsight").AddComponent<UpsightController>();
		Host.Step(0.02f);
		Upsight.TestFillReward("shop_", 40);
		upsight.RequestContent("shop");
		Assert.Equal(40, ShopService.GetSoftCurrency());
		Assert.Empty(Host.Exceptions);
	}
}
