using UnityEngine;

// Job 10: the plane select screen: carousel, the panel's race, buy and locked states, buying, race.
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

	/// <summary>
	/// The plane select screen with its carousel; the select panel is the skins panel.
	/// </summary>
	internal static PlanePanelSelect Screen(GameObject go, out PlaneSelectController controller)
	{
		bool active = go.activeSelf;
		go.SetActive(false);
		controller = go.AddComponent<PlaneSelectController>();
		MenuScene.Fill(controller, go);
		PlanePanelSelect panel = controller.skinsPanel.AddComponent<PlanePanelSelect>();
		MenuScene.Fill(panel, panel.gameObject);
		PlaneCarrossel carrossel = panel.carrossel = MenuScene.Child<PlaneCarrossel>(go, "Carrossel");
		carrossel.slotPrefab = MenuScene.Child<PlaneCarrosselSlot>(go, "Slot");
		MenuScene.Fill(carrossel.slotPrefab, carrossel.slotPrefab.gameObject);
		carrossel.slotPrefab.slot = carrossel.slotPrefab.transform;
		carrossel.panelSlot = MenuScene.Child<PlaneCarrosselSlot>(go, "Panel Slot");
		carrossel.carrosselPivot = MenuScene.Child<Transform>(go, "Pivot");
		carrossel.transitionCurve = AnimationCurve.Linear(0, 0, 1, 1);
		go.SetActive(active);
		return panel;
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
		PlanePanelSelect panel = Screen(new GameObject("Plane Select"), out controller);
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
		Classes(settings, locked);
		PlaneSelectController controller;
		PlanePanelSelect panel = Screen(new GameObject("Plane Select"), out controller);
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
