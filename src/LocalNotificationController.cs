/*
 * Keeps one instance that, at start and whenever the app is paused, rebuilds the player's reminder
 * notifications. Each rebuild clears the schedule first. If the reminders option is on, it then
 * schedules three messages at 2, 7 and 28 days from now, plus one more at the latest refuel
 * completion time among unlocked vehicles. The service used here only writes each request to the
 * Unity log.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LocalNotificationController : MonoBehaviour {
    public static LocalNotificationController Instance { get; private set; }

    private ILocalNotificationService notificationService;

    /// <summary>
    /// A later copy destroys its whole GameObject, so the first instance stays as Instance and
    /// keeps its service.
    /// </summary>
    private void Awake() {
        if (Instance != null) {
            Destroy(this.gameObject);
        } else {
            notificationService = new EditorLocalNotificationService();

            Instance = this;
        }
    }

    private void OnDestroy() {
        // The check keeps a destroyed duplicate from clearing the reference held by the live
        // instance.
        if (Instance == this) {
            Instance = null;
        }
    }

    private void OnApplicationPause(bool isPaused) {
        if (isPaused) {
            SetRetentionReminders();
        }
    }

    private void SetRetentionReminders() {
        // Clearing first means repeated pauses re-create the set instead of adding to it, as far
        // as ClearAll removes earlier entries.
        notificationService.ClearAll();

        if (OptionsManager.GetReminders()) {
            DateTime immediate = System.DateTime.Now.AddDays(2); 
            DateTime shortTerm= System.DateTime.Now.AddDays(7); 
            DateTime longTerm = System.DateTime.Now.AddDays(28);

            string action = ServiceManager.Localise(LanguageKeys.TakeOff);
            notificationService.Schedule(immediate, ServiceManager.Localise(LanguageKeys.RetentionImmediateMessage), action);
            notificationService.Schedule(shortTerm, ServiceManager.Localise(LanguageKeys.RetentionShortTermMessage), action);
            notificationService.Schedule(longTerm, ServiceManager.Localise(LanguageKeys.RetentionLongTermMessage), action);

            // Only the maximum non-null time is kept. For example, refuel times of 14:00 and 16:30
            // give a single message at 16:30, once every refuelling unlocked vehicle should be
            // done.
            DateTime? latestRefuelTime = null;
            foreach (VehicleClass vehicleClass in ServiceManager.Settings.vehicleClasses) {
                foreach (Vehicle vehicle in vehicleClass.vehicles) {
                    if (ProfileManager.isVehicleUnlocked(vehicle)) {
                        FuelManager.RecalculateFuel(vehicle);
                        DateTime? refuelTime = FuelManager.GetRefuelCompleteTime(vehicle);
                        if (refuelTime != null) {
                            if (latestRefuelTime == null) {
                                latestRefuelTime = refuelTime;
                            } else if (refuelTime.Value > latestRefuelTime.Value) {
                                latestRefuelTime = refuelTime;
                            }
                        }
                    }
                }
            }

            // Queue up a refule message where there is a vehicle refueling.
            if (latestRefuelTime != null) {
                notificationService.Schedule(latestRefuelTime.Value, ServiceManager.Localise(LanguageKeys.RetentionRefuelMessage), action);
            }
        }
    }

	// Use this for initialization
	void Start () {
        SetRetentionReminders();
	}
}

public class EditorLocalNotificationService : ILocalNotificationService {
    public void Schedule(DateTime time, string message, string action) {
        // The action text is ignored, and nothing is actually scheduled.
        Debug.Log(string.Format("Local Notification {0} - {1}", time.ToString(), message));
    }

    public void ClearAll() {
        Debug.Log("Clearing all local notifications");
    }
}
