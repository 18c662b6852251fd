/*
 * Checks StoreController against the AndroidBillingService test hooks. Products registered there
 * are fetched with their prices, paid purchases apply coins and plane unlocks, and a restore on a
 * fresh host brings back the plane but not the consumed pack. An unpaid purchase applies nothing,
 * and applying a plane's product twice credits its coin price only once. Scene builds the shared
 * settings: a 500-coin pack, plus plane p2 priced 400 with its own store product.
 */
using System.Collections.Generic;
using UnityEngine;

// StoreController fetches, buys and restores through the billing stand-in.
public class StoreTests
{
	public StoreTests() { Host.Reset(); AndroidBillingService.TestReset(); }

	[Fact]
	public void FetchPurchaseAndRestore()
	{
		AndroidBillingService.TestAddProduct("store.pack500", "0.99", "USD");
		AndroidBillingService.TestAddProduct("store.p2", "2.99", "USD");
		AndroidBillingService.TestSetPaid(true);
		Vehicle plane = Scene();
		Host.Step(0.02f);

		Assert.True(StoreController.Instance.hasProductData);
		Assert.Equal("0.99", StoreController.Instance.GetProduct("pack500").iapProduct.price);
		var results = new List<bool>();
		StoreController.Instance.Purchase(StoreController.Instance.GetProduct("pack500"), (ok, p) => results.Add(ok));
		StoreController.Instance.Purchase(StoreController.Instance.GetProduct("planeP2"), (ok, p) => results.Add(ok));
		// Both purchases report true within the run, giving 500 coins from the pack, the plane
		// unlocked and the spent-cash flag set.
		Host.Run(2.1f);
		Assert.Equal(new[] { true, true }, results);
		Assert.Equal(500, ShopService.GetSoftCurrency());
		Assert.True(ProfileManager.isVehicleUnlocked(plane));
		Assert.True(ProfileManager.SpentCashDontShowAds);

		// A new install: the restore brings the plane back, not the consumed pack.
		Host.Reset();
		plane = Scene();
		StoreController.Instance.RestorePurchases(ok => results.Add(ok));
		Host.Run(1.1f);
		Assert.Equal(new[] { true, true, true }, results);
		Assert.True(ProfileManager.isVehicleUnlocked(plane));
		Assert.True(ProfileManager.wasUnlockedWithCash("p2"));
		// Coins stay at 0 because the consumable pack is not restored.
		Assert.Equal(0, ShopService.GetSoftCurrency());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void UnpaidPurchaseAppliesNothingAndCashUnlockCreditsOnce()
	{
		AndroidBillingService.TestAddProduct("store.p2", "2.99", "USD");
		Vehicle plane = Scene();
		Host.Step(0.02f);

		var results = new List<bool>();
		StoreController.Instance.Purchase(StoreController.Instance.GetProduct("planeP2"), (ok, p) => results.Add(ok));
		Host.Run(1.1f);
		Assert.Equal(new[] { false }, results);
		Assert.False(ProfileManager.isVehicleUnlocked(plane));
		Assert.False(ProfileManager.SpentCashDontShowAds);

		// A plane already bought with coins credits its coin price back once when bought with cash.
		ProfileManager.UnlockVehicle(plane);
		ShopService.Apply(plane.myIap);
		ShopService.Apply(plane.myIap);
		// The plane's 400 coin price is credited once, even though the product is applied twice.
		Assert.Equal(400, ShopService.GetSoftCurrency());
		Assert.Empty(Host.Exceptions);
	}

	static Vehicle Scene()
	{
		GameSettings settings = ShopScene.Build();
		ShopScene.Pack(settings, "pack500", 500);
		Vehicle plane = ShopScene.Plane(settings, "p2", 400);
		plane.myIap = new StoreProduct { productId = "planeP2", deviceProductId = "store.p2", plane = plane };
		settings.storeItems.Add(plane.myIap);
		return plane;
	}
}
