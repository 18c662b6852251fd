using System;

/// <summary>
/// Schedules local notifications, as LocalNotificationController uses it.
/// </summary>
public interface ILocalNotificationService {
	void Schedule(DateTime time, string message, string action);
	void ClearAll();
}
