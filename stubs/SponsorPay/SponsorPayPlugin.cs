// Stand-in for the SponsorPay (Fyber) SDK's plugin: there is no offer or interstitial ("no fill") unless a test's call fills one; requests answer within the call through the plugin's events.
using System;
using UnityEngine;

#pragma warning disable 0067 // events the game listens to that this stand-in never raises

namespace SponsorPay
{
	public class SponsorPayPlugin
	{
		public event Action<string> OnNativeExceptionReceived;
		public event Action<bool> OnBrandEngageRequestResponseReceived;
		public event Action<string> OnBrandEngageRequestErrorReceived;
		public event Action<string> OnBrandEngageResultReceived;
		public event Action<bool> OnInterstitialRequestResponseReceived;
		public event Action<string> OnInterstitialRequestErrorReceived;
		public event Action<string> OnInterstitialStatusCloseReceived;
		public event Action<string> OnInterstitialStatusErrorReceived;

		private bool logging;
		private int videoFills, interstitialFills;  // offers the server holds (tests only)
		private bool offerLoaded, interstitialLoaded;

		public void EnableLogging(bool shouldEnableLogging)
		{
			logging = shouldEnableLogging;
		}

		public void Start(string appId, string userId, string securityToken)
		{
			Log("started for app " + appId);
		}

		public void RequestBrandEngageOffers(string currencyName, bool queryVCS)
		{
			if (!offerLoaded && videoFills > 0)
			{
				videoFills--;
				offerLoaded = true;
			}
			Log("video offers " + (offerLoaded ? "available" : "not available (no fill)"));
			if (OnBrandEngageRequestResponseReceived != null) OnBrandEngageRequestResponseReceived(offerLoaded);
		}

		// A loaded offer plays to its end; without one the result is an error.
		public void StartBrandEngage()
		{
			string result = offerLoaded ? "CLOSE_FINISHED" : "ERROR";
			offerLoaded = false;
			if (OnBrandEngageResultReceived != null) OnBrandEngageResultReceived(result);
		}

		public void RequestInterstitialAds()
		{
			if (!interstitialLoaded && interstitialFills > 0)
			{
				interstitialFills--;
				interstitialLoaded = true;
			}
			Log("interstitial " + (interstitialLoaded ? "available" : "not available (no fill)"));
			if (OnInterstitialRequestResponseReceived != null) OnInterstitialRequestResponseReceived(interstitialLoaded);
		}

		public void ShowInterstitialAd()
		{
			if (interstitialLoaded)
			{
				interstitialLoaded = false;
				if (OnInterstitialStatusCloseReceived != null) OnInterstitialStatusCloseReceived("ReasonUserClosedAd");
			}
			else if (OnInterstitialStatusErrorReceived != null) OnInterstitialStatusErrorReceived("No interstitial loaded");
		}

		private void Log(string message)
		{
			if (logging) Debug.Log("SponsorPay: " + message);
		}

		// Only tests call the members below: each fill gives one offer, taken by the next request.

		public void TestFillVideo()
		{
			videoFills++;
		}

		public void TestFillInterstitial()
		{
			interstitialFills++;
		}

		public void TestReset()
		{
			videoFills = interstitialFills = 0;
			offerLoaded = interstitialLoaded = false;
		}
	}
}
