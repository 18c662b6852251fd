using System;
using System.Collections.Generic;
using UnityEngine;

// Fuel spent per race, regained over time, refilled by video or coins; the fuel bar.
public class FuelTests
{
	public FuelTests() { Host.Reset(); AndroidBillingService.TestReset(); SponsorPayPluginMonoBehaviour.PluginInstance.TestReset(); }

	[Fact]
	public void ConsumeRechargeAndFuelBar()
	{
		GameSettings settings = ShopScene.Build();
		Vehicle plane = ShopScene.Plane(settings, "p1", 300);
		PlayState.current.activeVehicle = plane;
		FuelBar bar = new GameObject("FuelBar").AddComponent<FuelBar>();
		bar.highlightBar = Slider();
		bar.fuelBar = Slider();
		bar.rechargeBar = Slider();
		bar.value = new GameObject("Value").AddComponent<UILabel>();
		bar.highlightOk = new Color(0f, 1f, 0f, 1f);

		Assert.Equal(10, FuelManager.GetVehicleFuel(plane));
		FuelManager.ConsumeFuel(plane);
		FuelManager.ConsumeFuel(plane);
		Assert.Equal(0, FuelManager.GetVehicleFuel(plane));

		// 700 s after the full tank was first drained: two points back, 100 s into the next.
		ProfileManager.SetLastRefuelTime(plane, DateTime.UtcNow.AddSeconds(-700));
		bar.Refresh();
		Assert.Equal(2, FuelManager.GetVehicleFuel(plane));
		Assert.Equal("2/10", bar.value.text);
		Assert.Equal(0.2f, bar.fuelBar.value, 3);
		Assert.Equal(0.2f, bar.highlightBar.value, 3);
		Assert.Equal(bar.highlightOk, bar.highlightBar.foregroundWidget.color);
		Assert.Equal(1f / 3f, bar.rechargeBar.value, 2);
		Assert.Equal(200f, FuelManager.GetPointRechargeRemaining(plane), 0);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RefuelWithCoinsWhenNoVideoElseByVideo()
	{
		GameSettings settings = ShopScene.Build();
		Vehicle plane = ShopScene.Plane(settings, "p1", 300);
		new GameObject("Fyber").AddComponent<MyFyberManager>();
		ShopService.AddSoftCurrency(100);
		ProfileManager.SetVehicleFuel(plane, 0);
		Host.Step(0.02f);
		MyFyberManager.instance.RequestVideoAd();

		// No fill: the refuel falls back to coins. A second request while it is open is ignored.
		var results = new List<bool>();
		FuelManager.Refuel(plane, ok => results.Add(ok));
		FuelManager.Refuel(plane, ok => results.Add(ok));
		DialogManager.current.OnClick_Button2();
		Host.Step(0.02f);
		Assert.Equal(new[] { true }, results);
		Assert.Equal(10, FuelManager.GetVehicleFuel(plane));
		Assert.Equal(70, ShopService.GetSoftCurrency());
		Assert.False(DialogManager.isOpen);

		// A watched video adds one race's fuel and costs no coins.
		ProfileManager.SetVehicleFuel(plane, 0);
		SponsorPayPluginMonoBehaviour.PluginInstance.TestFillVideo();
		MyFyberManager.instance.RequestVideoAd();
		FuelManager.Refuel(plane, ok => results.Add(ok));
		Host.Run(1.1f);
		Assert.Equal(new[] { true, true }, results);
		Assert.Equal(5, FuelManager.GetVehicleFuel(plane));
		Assert.Equal(70, ShopService.GetSoftCurrency());
		Assert.False(DialogManager.isOpen);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PartialTankKeepsItsClockAndRefuelShortOfCoinsEndsCleanly()
	{
		GameSettings settings = ShopScene.Build();
		Vehicle plane = ShopScene.Plane(settings, "p1", 300);
		ShopService.AddSoftCurrency(10);
		Host.Step(0.02f);

		FuelManager.ConsumeFuel(plane);
		ProfileManager.SetLastRefuelTime(plane, DateTime.UtcNow.AddSeconds(-100));
		FuelManager.ConsumeFuel(plane);
		Assert.Equal(200f, FuelManager.GetPointRechargeRemaining(plane), 0);
		Assert.Null(FuelManager.GetRefuelCompleteTime(new Vehicle { id = "full", maxFuel = 10 }));

		// 10 coins for a 30-coin refuel: the player declines to buy coins.
		var results = new List<bool>();
		FuelManager.Refuel(plane, ok => results.Add(ok));
		DialogManager.current.OnClick_Button2();
		DialogManager.current.OnClick_Button1();
		Assert.Equal(new[] { false }, results);
		Assert.Equal(0, FuelManager.GetVehicleFuel(plane));
		Assert.Equal(10, ShopService.GetSoftCurrency());

		// The failed refuel no longer blocks a new one.
		FuelManager.Refuel(plane, ok => results.Add(ok));
		Assert.True(DialogManager.isOpen);
		Assert.Empty(Host.Exceptions);
	}

	static UISlider Slider()
	{
		UISlider slider = new GameObject("Slider").AddComponent<UISlider>();
		slider.foregroundWidget = new GameObject("Foreground").AddComponent<UIWidget>();
		return slider;
	}
}
