/*
 * Checks LocalNotificationController's scheduling by reading the "Log: Local Notification" lines
 * that Host.Log collects after one host step or a pause. The constructor resets Host and
 * AndroidBillingService, so each test starts from fresh state.
 */
using System;
using System.Globalization;
using UnityEngine;

// Retention reminders and one refuel reminder, rebuilt at launch and on every pause.
public class NotificationTests
{
	public NotificationTests() { Host.Reset(); AndroidBillingService.TestReset(); }

	[Fact]
	public void ThreeRemindersAndOneRefuelAtTheLatestTime()
	{
		GameSettings settings = ShopScene.Build();
		Vehicle soon = ShopScene.Plane(settings, "soon", 100);
		Vehicle late = ShopScene.Plane(settings, "late", 100);
		Vehicle locked = ShopScene.Plane(settings, "locked", 100);
		// Locked is never unlocked; with maxFuel 20 it would refill last of all, so the expected
		// time shows that locked planes are left out.
		locked.maxFuel = 20;
		foreach (Vehicle plane in new[] { soon, late, locked })
		{
			ProfileManager.SetVehicleFuel(plane, plane == soon ? 9 : 0);
			ProfileManager.SetLastRefuelTime(plane, DateTime.UtcNow);
		}
		// Late has recharged two points and 100 s of a third since its fuel was stored.
		ProfileManager.SetLastRefuelTime(late, DateTime.UtcNow.AddSeconds(-700));
		ProfileManager.UnlockVehicle(soon);
		ProfileManager.UnlockVehicle(late);
		// At 300 s a point, late refills ten points in 3000 s; 700 s have passed, leaving 2300 s.
		// Local time is used because the log prints it in the current culture.
		DateTime expected = DateTime.Now.AddSeconds(2300);

		new GameObject("Notifications").AddComponent<LocalNotificationController>();
		Host.Step(0.02f);

		var scheduled = Host.Log.FindAll(l => l.StartsWith("Log: Local Notification"));
		Assert.Equal(4, scheduled.Count);
		Assert.EndsWith(ServiceManager.Localise(LanguageKeys.RetentionRefuelMessage), scheduled[3]);
		// Takes the time between the prefix and the first " - ".
		string time = scheduled[3].Substring("Log: Local Notification ".Length).Split(" - ")[0];
		Assert.True(Math.Abs((DateTime.Parse(time, CultureInfo.CurrentCulture) - expected).TotalSeconds) < 2);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void NoneWhenRemindersOffAndNoRefuelWhenFull()
	{
		GameSettings settings = ShopScene.Build();
		ProfileManager.UnlockVehicle(ShopScene.Plane(settings, "full", 100));
		OptionsManager.SetReminders(false);
		LocalNotificationController controller = new GameObject("Notifications").AddComponent<LocalNotificationController>();
		Host.Step(0.02f);
		Assert.Empty(Host.Log.FindAll(l => l.StartsWith("Log: Local Notification")));

		OptionsManager.SetReminders(true);
		// The pause rebuilds the schedule: the three retention reminders come back, but no refuel
		// reminder, since the only plane's fuel was never lowered.
		controller.gameObject.SendMessage("OnApplicationPause", true);
		Assert.Equal(3, Host.Log.FindAll(l => l.StartsWith("Log: Local Notification")).Count);
		Assert.Empty(Host.Exceptions);
	}
}
