using UnityEngine;

// The plane select screen: carousel, the panel's race, buy and locked states, buying, race.
public class PlaneSelectTests
{
	public PlaneSelectTests() { Host.Reset(); AndroidBillingService.TestReset(); PlayState.current = new PlayState(); }

	static Vehicle Plane(GameSettings settings, string id, int price)
	{
		Vehicle plane = ShopScene.Plane(settings, id, price);
		Vehicle model = SceneBuilder.BuildVehicle();
		plane.defaultStats = model.defaultStats;
		plane.upgradeSpeedStats = model.upgradeSpeedStats;
		plane.upgradeAccelerationStats = model.upgradeAccelerationStats;
		plane.upgradeHandlingStats = model.upgradeHandlingStats;
		plane.upgradeBoostStats = model.upgradeBoostStats;
		plane.lockedText = "LOCKED";
		plane.prefab = new GameObject(id).AddComponent<VehicleModelController>();
		plane.prefab.vehicle = plane;
		plane.myIap = new StoreProduct { productId = id + "iap", deviceProductId = "store." + id, androidProductId = "store." + id, plane = plane };
		settings.storeItems.Add(plane.myIap);
		AndroidBillingService.TestAddProduct("store." + id, "1.99", "USD");
		return plane;
	}

	// The example's plane select screen; the select panel is the skins panel.
	static PlanePanelSelect Screen(out PlaneSelectController controller)
	{
		controller = SceneBuilder.BuildPlaneSelect(new GameObject("Plane Select"));
		return controller.skinsPanel.GetComponent<PlanePanelSelect>();
	}

	static void Classes(GameSettings settings, GameSettings locked)
	{
		PlayState.current.activeLeague = settings.leagues[0];
		PlayState.current.activeEvent = settings.leagues[0].events[0];
		PlayState.current.activeEvent.track = new GameObject("e1").AddComponent<Track>();
		PlayState.current.activeVehicleClass = settings.vehicleClasses[0];
		PlayState.current.activeVehicleClass.defaultVehicle = settings.vehicleClasses[0].vehicles[0];
		PlayState.current.lockedVehicleClass = locked == null ? null : locked.vehicleClasses[0];
	}

	[Fact]
	public void PanelsSwitchUpgradesShowAndBackLeavesFromTheRootPanel()
	{
		GameSettings settings = ShopScene.Build();
		Vehicle a = Plane(settings, "a", 300);
		a.upgradeSpeedPrice = new PricingTier { value = 50 };
		a.upgradeSpeedStats.enginePower = 5f;
		Classes(settings, null);
		TitleUI title = MenuScene.Title(settings.leagues[0]);
		PlaneSelectController controller;
		PlanePanelSelect panel = Screen(out controller);
		Host.Step(0.02f);
		TitleUI.PlaneSelect(settings.leagues[0].events[0], true);
		controller.gameObject.SendMessage("OnMenuOpen");
		controller.Upgrade();
		Assert.True(controller.upgradePanel.activeSelf);
		Assert.False(controller.rootPanel.activeSelf);
		controller.Back();
		Assert.True(controller.rootPanel.activeSelf);

		// A bought speed upgrade adds to the speed shown; clearing previews empties the stats.
		ShopService.AddSoftCurrency(60);
		ShopService.Purchase(a, StatType.Speed, ok => { });
		DialogManager.current.OnClick_Button2();
		Assert.Equal(10, ShopService.GetSoftCurrency());
		controller.Skins();
		Assert.Equal(50f, panel.statPanel.speed.value);
		controller.ClearPreviews();
		Assert.Equal(0f, panel.statPanel.speed.value);

		// Back from a sub-panel returns to the root panel; from there it leaves plane select.
		controller.Back();
		Assert.True(title.planeSelectMenu.gameObject.activeSelf);
		controller.Back();
		Host.Run(0.5f);
		Assert.False(title.planeSelectMenu.gameObject.activeSelf);
		Assert.True(title.leagueSelectMenu.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CarouselTurnsPanelShowsStatesBuysAndRaces()
	{
		GameSettings settings = ShopScene.Build();
		League league = settings.leagues[0];
		Vehicle a = Plane(settings, "a", 300), b = Plane(settings, "b", 500);
		var locked = new GameSettings();
		locked.vehicleClasses.Add(new VehicleClass { vehicles = new Vehicle[0] });
		Vehicle c = Plane(locked, "c", 900);
		// The services start, making the default league active, before the test's classes are set.
		Host.Step(0.02f);
		Classes(settings, locked);
		PlaneSelectController controller;
		PlanePanelSelect panel = Screen(out controller);
		Host.Step(0.02f);
		controller.gameObject.SendMessage("OnMenuOpen");
		controller.Skins();

		// The class default first: not owned, so it offers the buy options at its price.
		Assert.Same(a, PlayState.current.activeVehicle);
		Assert.True(panel.buyButton.gameObject.activeSelf);
		Assert.Equal(300, panel.price.value);
		Assert.Equal(45f, panel.statPanel.speed.value);

		// Next turns to b and saves it; next again reaches the locked plane; previous returns to b.
		panel.OnPress_Next();
		Assert.Same(b, ProfileManager.GetCurrentVehicle(league));
		Assert.Equal(500, panel.price.value);
		Host.Run(0.6f);
		panel.OnPress_Next();
		Host.Run(0.6f);
		Assert.Same(c, PlayState.current.activeVehicle);
		Assert.True(panel.theLock.gameObject.activeSelf);
		Assert.False(panel.deactivateOnLocked[0].activeSelf);
		panel.OnPress_Prev();
		Host.Run(0.6f);
		Assert.Same(b, ProfileManager.GetCurrentVehicle(league));
		Assert.False(panel.theLock.gameObject.activeSelf);

		// Bought with coins: the panel turns to race and still offers the real-money purchase.
		ShopService.AddSoftCurrency(600);
		panel.OnPress_Buy();
		DialogManager.current.OnClick_Button2();
		DialogManager.current.OnClick_Button1();
		Assert.Equal(100, ShopService.GetSoftCurrency());
		Assert.True(panel.raceButton.gameObject.activeSelf);
		Assert.False(panel.buyButton.gameObject.activeSelf);
		Assert.True(panel.buyRealButton.gameObject.activeSelf);
		Assert.Equal("1.99", panel.realprice.text);

		// Real money for a: unpaid it fails cleanly; paid it unlocks a.
		panel.OnPress_Next();
		Host.Run(0.6f);
		panel.OnPress_Next();
		Host.Run(0.6f);
		Assert.Same(a, PlayState.current.activeVehicle);
		panel.OnPress_RealMoneyBuy();
		Host.Run(1.1f);
		DialogManager.current.OnClick_Button1();
		Assert.False(ProfileManager.isVehicleUnlocked(a));
		Assert.True(panel.buyButton.gameObject.activeSelf);
		AndroidBillingService.TestSetPaid(true);
		panel.OnPress_RealMoneyBuy();
		Host.Run(1.1f);
		DialogManager.current.OnClick_Button1();
		Assert.True(ProfileManager.isVehicleUnlocked(a));
		Assert.Equal(100, ShopService.GetSoftCurrency());
		Assert.True(panel.raceButton.gameObject.activeSelf);
		Assert.False(panel.buyRealButton.gameObject.activeSelf);

		// Race spends the plane's fuel and loads the event.
		int fuel = ProfileManager.GetVehicleFuel(a);
		panel.OnPress_Select();
		Assert.True(ProfileManager.GetVehicleFuel(a) < fuel);
		Assert.Empty(Host.Exceptions);
	}
}
