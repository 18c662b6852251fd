// Stand-in for Prime31's Chartboost plugin: there is no ad ("no fill") unless a test's call fills one; cache and show requests answer within the call through the same events a real answer would use.
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0067 // events the game listens to that this stand-in never raises

namespace Prime31
{
	public static class Chartboost
	{
		public static event Action<string> didCacheInterstitialEvent;
		public static event Action<string, string> didFailToCacheInterstitialEvent;
		public static event Action<string, string> didFinishInterstitialEvent;
		public static event Action<string> didCacheRewardedVideoEvent;
		public static event Action<string, string> didFailToLoadRewardedVideoEvent;
		public static event Action<string, string> didFinishRewardedVideoEvent;
		public static event Action<string> didCacheMoreAppsEvent;
		public static event Action<string, string> didFailToCacheMoreAppsEvent;
		public static event Action<string, string> didFinishMoreAppsEvent;

		private const string NoFill = "No ad available (no fill)";

		// Ads the server holds, by kind and location (tests only), and the ones cached on the device.
		private static readonly Dictionary<string, int> fills = new Dictionary<string, int>();
		private static readonly HashSet<string> cachedInterstitials = new HashSet<string>();
		private static readonly HashSet<string> cachedVideos = new HashSet<string>();
		private static readonly HashSet<string> cachedMoreApps = new HashSet<string>();

		public static void init(string androidAppId, string androidSignature, string iosAppId, string iosSignature, bool shouldRequestInterstitialsInFirstSession)
		{
			Debug.Log("Chartboost: initialised");
		}

		public static void cacheInterstitial(string location)
		{
			if (cachedInterstitials.Contains(location) || TakeFill("interstitial", location))
			{
				cachedInterstitials.Add(location);
				if (didCacheInterstitialEvent != null) didCacheInterstitialEvent(location);
			}
			else if (didFailToCacheInterstitialEvent != null) didFailToCacheInterstitialEvent(location, NoFill);
		}

		public static void cacheRewardedVideo(string location)
		{
			if (cachedVideos.Contains(location) || TakeFill("video", location))
			{
				cachedVideos.Add(location);
				if (didCacheRewardedVideoEvent != null) didCacheRewardedVideoEvent(location);
			}
			else if (didFailToLoadRewardedVideoEvent != null) didFailToLoadRewardedVideoEvent(location, NoFill);
		}

		// A cached video plays to its end; without one the load fails.
		public static void showRewardedVideo(string location)
		{
			if (cachedVideos.Remove(location))
			{
				if (didFinishRewardedVideoEvent != null) didFinishRewardedVideoEvent(location, "completed");
			}
			else if (didFailToLoadRewardedVideoEvent != null) didFailToLoadRewardedVideoEvent(location, "No video cached");
		}

		public static void cacheMoreApps(string location)
		{
			if (cachedMoreApps.Contains(location) || TakeFill("moreapps", location))
			{
				cachedMoreApps.Add(location);
				if (didCacheMoreAppsEvent != null) didCacheMoreAppsEvent(location);
			}
			else if (didFailToCacheMoreAppsEvent != null) didFailToCacheMoreAppsEvent(location, NoFill);
		}

		// The cached page is shown and closed; without one the load fails.
		public static void showMoreApps(string location)
		{
			if (cachedMoreApps.Remove(location))
			{
				if (didFinishMoreAppsEvent != null) didFinishMoreAppsEvent(location, "dismissed");
			}
			else if (didFailToCacheMoreAppsEvent != null) didFailToCacheMoreAppsEvent(location, NoFill);
		}

		private static bool TakeFill(string kind, string location)
		{
			string key = kind + ":" + location;
			int count;
			if (!fills.TryGetValue(key, out count) || count <= 0) return false;
			fills[key] = count - 1;
			return true;
		}

		// Only tests call the members below: each fill gives one ad at that location, taken by the next cache request.

		public static void TestFillInterstitial(string location)
		{
			Fill("interstitial", location);
		}

		public static void TestFillRewardedVideo(string location)
		{
			Fill("video", location);
		}

		public static void TestFillMoreApps(string location)
		{
			Fill("moreapps", location);
		}

		public static void TestReset()
		{
			fills.Clear();
			cachedInterstitials.Clear();
			cachedVideos.Clear();
			cachedMoreApps.Clear();
		}

		private static void Fill(string kind, string location)
		{
			int count;
			fills.TryGetValue(kind + ":" + location, out count);
			fills[kind + ":" + location] = count + 1;
		}
	}
}
