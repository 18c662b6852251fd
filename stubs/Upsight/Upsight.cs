// Stand-in for the Upsight SDK: no content to show ("no fill") unless a test's call fills a placement; filled content answers within the request through UpsightManager's reward or purchase event.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Upsight
{
	private static readonly Dictionary<string, Action> content = new Dictionary<string, Action>();

	public static void init(string appToken, string appSecret)
	{
		Debug.Log("Upsight: initialised");
	}

	public static void requestAppOpen()
	{
		Debug.Log("Upsight: app open");
	}

	public static void sendContentRequest(string placementId, bool showsOverlayImmediately, bool shouldAnimate, Dictionary<string, object> customDimensions)
	{
		Action shown;
		if (!content.TryGetValue(placementId, out shown))
		{
			Debug.Log("Upsight: no content for " + placementId + " (no fill)");
			return;
		}
		content.Remove(placementId);
		shown();
	}

	// Only tests call the members below: each fill gives one piece of content, shown by the next request there.

	public static void TestFillReward(string placementId, int quantity)
	{
		content[placementId] = () => UpsightManager.RaiseUnlockedReward(new UpsightReward { quantity = quantity });
	}

	public static void TestFillPurchase(string placementId, string productIdentifier)
	{
		content[placementId] = () => UpsightManager.RaiseMakePurchase(new UpsightPurchase { productIdentifier = productIdentifier });
	}

	public static void TestReset()
	{
		content.Clear();
	}
}

public static class UpsightManager
{
	public static event Action<UpsightPurchase> makePurchaseEvent;
	public static event Action<UpsightReward> unlockedRewardEvent;

	internal static void RaiseMakePurchase(UpsightPurchase purchase) { if (makePurchaseEvent != null) makePurchaseEvent(purchase); }
	internal static void RaiseUnlockedReward(UpsightReward reward) { if (unlockedRewardEvent != null) unlockedRewardEvent(reward); }
}

public class UpsightPurchase
{
	public string productIdentifier;
}

public class UpsightReward
{
	public int quantity;
}
