/*
 * Drives coin purchases of planes through ShopService and the dialog buttons. The cases are a
 * direct buy, a buy short of coins that goes through a coin-pack store purchase, failures with no
 * product data, a declined plane and an offline player, and a reward node paying out. ShopScene
 * builds a settings asset with one default league of two events, one vehicle class and optional
 * coin packs, then builds the services. Tests advance the host clock with Step or Run so dialogs
 * and store answers settle before the asserts.
 */
using System.Collections.Generic;
using UnityEngine;

// Buying planes with coins through ShopService and its dialogs; rewards.
public class ShopTests
{
	public ShopTests() { Host.Reset(); AndroidBillingService.TestReset(); }

	[Fact]
	public void BuyPlaneWithCoins()
	{
		GameSettings settings = ShopScene.Build();
		Vehicle plane = ShopScene.Plane(settings, "p1", 300);
		ShopService.AddSoftCurrency(500);
		Host.Step(0.02f);

		var results = new List<bool>();
		ShopService.Purchase(plane, ok => results.Add(ok));
		// Purchase only opens a confirmation dialog, so the plane stays locked until Button2
		// confirms. The callback then reports true, leaving 500 - 300 = 200 coins.
		Assert.False(ProfileManager.isVehicleUnlocked(plane));
		DialogManager.current.OnClick_Button2();

		Assert.Equal(new[] { true }, results);
		Assert.True(ProfileManager.isVehicleUnlocked(plane));
		Assert.Equal(200, ShopService.GetSoftCurrency());
		Host.Step(0.02f);
		// The dialog is gone only after the next step.
		Assert.False(DialogManager.isOpen);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ShortOfCoinsOffersPackThatFailsUnpaidAndPaysWhenPaid()
	{
		GameSettings settings = ShopScene.Build();
		Vehicle plane = ShopScene.Plane(settings, "p1", 300);
		ShopScene.Pack(settings, "pack500", 500);
		AndroidBillingService.TestAddProduct("store.pack500", "0.99", "USD");
		ShopService.AddSoftCurrency(100);
		Host.Step(0.02f);

		var results = new List<bool>();
		ShopService.Purchase(plane, ok => results.Add(ok));
		// Confirming with 100 of 300 coins opens a further dialog instead of completing the
		// purchase.
		DialogManager.current.OnClick_Button2();
		// The coin-pack offer, then the purchase answers unpaid.
		DialogManager.current.OnClick_Button2();
		// Running just over a second lets the store answer the pack purchase.
		Host.Run(1.1f);
		Assert.Equal(new[] { false }, results);
		// The failed pack purchase leaves 100 coins, the plane locked and the spent-cash flag
		// unset.
		Assert.Equal(100, ShopService.GetSoftCurrency());
		Assert.False(ProfileManager.isVehicleUnlocked(plane));
		Assert.False(ProfileManager.SpentCashDontShowAds);
		// Button1 dismisses the dialog that is still open, and the step confirms none remains.
		DialogManager.current.OnClick_Button1();
		Host.Step(0.02f);
		Assert.False(DialogManager.isOpen);

		// Paid: the pack's 500 coins arrive once and the whole price of 300 is taken.
		AndroidBillingService.TestSetPaid(true);
		ShopService.Purchase(plane, ok => results.Add(ok));
		DialogManager.current.OnClick_Button2();
		DialogManager.current.OnClick_Button2();
		Host.Run(1.1f);
		Assert.Equal(new[] { false, true }, results);
		// The balance works out as 100 + 500 - 300 = 300, and results now holds the earlier false
		// followed by this true.
		Assert.Equal(300, ShopService.GetSoftCurrency());
		Assert.True(ProfileManager.isVehicleUnlocked(plane));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ShortOfCoinsWithoutProductDataFetchesThenFailsCleanly()
	{
		GameSettings settings = ShopScene.Build();
		Vehicle plane = ShopScene.Plane(settings, "p1", 300);
		ShopScene.Pack(settings, "pack500", 500);
		ShopService.AddSoftCurrency(100);
		Host.Step(0.02f);
		// No product was registered with AndroidBillingService, so the store has no product data
		// after startup.
		Assert.False(StoreController.Instance.hasProductData);

		var results = new List<bool>();
		ShopService.Purchase(plane, ok => results.Add(ok));
		DialogManager.current.OnClick_Button2();
		// Not enough coins: the player chooses to buy some, the store knows no pack.
		DialogManager.current.OnClick_Button2();
		Host.Step(0.02f);
		Assert.Equal(new[] { false }, results);
		// The dialog left open is titled with the localised PURCHASE_FAILED text.
		Assert.Equal(ServiceManager.Localise("PURCHASE_FAILED"), DialogManager.current.title);
		DialogManager.current.OnClick_Button1();
		Assert.Equal(100, ShopService.GetSoftCurrency());
		Assert.False(ProfileManager.isVehicleUnlocked(plane));

		// Declining the plane runs no purchase.
		ShopService.Purchase(plane, ok => results.Add(ok));
		// Button1 on the confirmation dialog declines, so the callback never runs and results
		// keeps a single entry.
		DialogManager.current.OnClick_Button1();
		Host.Step(0.02f);
		Assert.Equal(new[] { false }, results);
		Assert.False(DialogManager.isOpen);

		// Offline, choosing to buy coins answers false.
		Host.SetInternetReachability(NetworkReachability.NotReachable);
		ShopService.Purchase(plane, ok => results.Add(ok));
		DialogManager.current.OnClick_Button2();
		DialogManager.current.OnClick_Button2();
		Host.Step(0.02f);
		Assert.Equal(new[] { false, false }, results);
		Assert.False(DialogManager.isOpen);
		Assert.Equal(100, ShopService.GetSoftCurrency());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RewardNodeClaimPaysItsCoins()
	{
		GameSettings settings = ShopScene.Build();
		PlayState.current.activeLeague = settings.leagues[0];
		var go = new GameObject("Chest");
		// Unity delays Awake for a component added to an inactive object until SetActive(true), so
		// the reward is already set by then.
		go.SetActive(false);
		RewardNode node = go.AddComponent<RewardNode>();
		node.reward = new Reward { rewardId = "chest1", softCurrency = 250 };
		go.SetActive(true);

		node.Activate();
		Assert.Equal(250, ShopService.GetSoftCurrency());
		Assert.True(node.isComplete);
		// A reward with negative soft currency leaves the balance at 250.
		ShopService.Apply(new Reward { rewardId = "none", softCurrency = -5 });
		Assert.Equal(250, ShopService.GetSoftCurrency());
		Assert.Empty(Host.Exceptions);
	}
}

// What the scene and the settings asset hold for the shop flows.
static class ShopScene
{
	/// <summary>
	/// Builds settings with fuel values, one default league l1 holding events e1 and e2, and an
	/// empty vehicle class, then builds the services on them. Planes and packs are added by the
	/// callers afterwards.
	/// </summary>
	public static GameSettings Build()
	{
		var settings = new GameSettings { fuelPerRace = 5, secondsPerFuel = 300 };
		var league = new League { id = "l1", isDefault = true };
		league.events.Add(new ClassicRaceEvent { id = "e1" });
		league.events.Add(new ClassicRaceEvent { id = "e2" });
		settings.leagues.Add(league);
		settings.vehicleClasses.Add(new VehicleClass { vehicles = new Vehicle[0] });

		SceneBuilder.BuildServices(settings);
		return settings;
	}

	public static Vehicle Plane(GameSettings settings, string id, int price)
	{
		var plane = new Vehicle { id = id, vehicleName = id, maxFuel = 10 };
		plane.price = new PricingTier { value = price, defaultValue = price };
		plane.refuelPrice = new PricingTier { value = 30 };
		// The vehicles array is copied into a list, extended and stored back, so each call appends
		// one plane to class 0.
		var planes = new List<Vehicle>(settings.vehicleClasses[0].vehicles) { plane };
		settings.vehicleClasses[0].vehicles = planes.ToArray();
		return plane;
	}

	public static StoreProduct Pack(GameSettings settings, string id, int coins)
	{
		// The device and Android ids are the pack id prefixed with store., matching the ids given
		// to AndroidBillingService.TestAddProduct. The pack is added both to the store items and
		// to the coin packs.
		var pack = new StoreProduct { productId = id, deviceProductId = "store." + id, androidProductId = "store." + id, isConsumable = true, softCurrency = coins };
		settings.storeItems.Add(pack);
		settings.coinPacks.Add(pack);
		return pack;
	}
}
