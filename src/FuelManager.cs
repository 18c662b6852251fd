/*
 * Tracks per-vehicle fuel, stored through ProfileManager, that regenerates one point every
 * secondsPerFuel seconds from a saved last-refuel time. Races spend fuel with ConsumeFuel.
 * RecalculateFuel turns elapsed time into whole points while keeping partial progress, and the
 * remaining-time methods read the same timestamp. Refuel offers a rewarded video first and falls
 * back to a coin purchase. The static methods use Instance only for the isShowingAd flag, so
 * Refuel needs an instance in the scene.
 */
using UnityEngine;
using System;

public class FuelManager : MonoBehaviour
{
	/// <summary>
	/// Set while a refuel flow runs; it blocks overlapping Refuel calls until the video or coin
	/// path finishes.
	/// </summary>
	private bool isShowingAd;
    public static FuelManager Instance
    {
        get;
        private set;
    }
    
    private void Awake()
    {
        if(Instance != null)
        {
            Destroy(this);
            return;
        }
        Instance  = this;
       
    }
    
    private void OnDestroy()
    {
        if(this == Instance)
        {
            Instance = null;
        }
    }

    public static int GetVehicleFuel(Vehicle vehicle)
    {
        return ProfileManager.GetVehicleFuel(vehicle);
    }

    public static bool hasEnoughFuel(Vehicle vehicle)
    {
        return true;
    }

    public static int GetMaxFuel(Vehicle vehicle)
    {
        return vehicle.maxFuel;
    }

    public static int GetFuelCost()
    {
        return ServiceManager.Settings.fuelPerRace;
    }

    public static float GetRechargeTime()
    {
        return ServiceManager.Settings.secondsPerFuel;
    }

    public static void Refuel(Vehicle vehicle, Action<bool> callback)
	{
		// A call made while a refuel is running returns without invoking its callback.
		if(Instance.isShowingAd)
		{
			return;
		}
		Instance.isShowingAd = true;
		// A successful coin refuel adds maxFuel, which AddFuel clamps to a full tank; the callback
		// gets the purchase result either way.
		Action doCoinRefuel = () =>{
			ShopService.RefuelWithCoins(vehicle, (bool ok) => {
				if(ok)
				{
					GA.API.Design.NewEvent("Refueled:coins");
					AddFuel(vehicle, FuelManager.GetMaxFuel(vehicle));
				}
				callback(ok); 
				Instance.isShowingAd = false;
			});
		};
		if(AdController.Instance.CanShowRewardedVideo())
		{
			Dialogs.PleaseWait(0.5f, ()=>{
				AdController.Instance.ShowRewardedVideo((bool watchedVideo) => {
					DialogManager.Dismiss(0.5f, () => {
						if(watchedVideo)
						{
							GA.API.Design.NewEvent("Refueled:video");
							// A watched video adds only fuelPerRace points; a skipped or failed
							// video falls through to the coin offer.
							AddFuel(vehicle, FuelManager.GetFuelCost());
							callback(true);
							Instance.isShowingAd = false;
						}
						else 
						{
							doCoinRefuel();
						}
					});
				});
			});
		}
		else
		{
			doCoinRefuel();
		}
	}
	
    public static void ConsumeFuel(Vehicle vehicle)
    {
        var fuel = GetVehicleFuel(vehicle);
        // Checked before spending: the recharge clock restarts only when a race begins from a full
        // tank, so a partly charged point keeps its progress. Example: max 5, fuel 5 and cost 1
        // leave 4, with the time stamped as now.
        bool fullFuel = fuel == vehicle.maxFuel;
        fuel -= ServiceManager.Settings.fuelPerRace;
        if(fuel < 0)
        {
            fuel = 0;
        }
        ProfileManager.SetVehicleFuel(vehicle, fuel);

        if(fullFuel)
        {
            ProfileManager.SetLastRefuelTime(vehicle, DateTime.UtcNow);
        }
    }

    public static void AddFuel(Vehicle vehicle, int value)
    {
        var fuel = ProfileManager.GetVehicleFuel(vehicle);
        fuel += value;
        // Clamped to 0..maxFuel, so a negative value can lower fuel but never below zero.
        fuel = Mathf.Clamp(fuel, 0, vehicle.maxFuel);
        ProfileManager.SetVehicleFuel(vehicle, fuel);        
    }

    public static void RecalculateFuel(Vehicle vehicle)
    {
        if(ProfileManager.GetVehicleFuel(vehicle) < vehicle.maxFuel)
        {
            var lastRefuelTime = ProfileManager.GetLastFuelRechargeTimeUTC(vehicle);

            // Read before AddFuel, because GetPointRechargeRemaining returns 0 once the tank is
            // full.
            float pointSecondsRemaining = GetPointRechargeRemaining(vehicle);
            
            var elapsedTime = DateTime.UtcNow - lastRefuelTime;
            var elapsedSeconds = elapsedTime.TotalSeconds;
            
            var fuelToAdd = (int)(elapsedSeconds / ServiceManager.Settings.secondsPerFuel);
            
            if(fuelToAdd > 0)
            {
                FuelManager.AddFuel(vehicle, fuelToAdd);
                
                // Back-dates the timestamp by the progress already made toward the next point.
                // Example: 300s per point and 700s elapsed add 2 points, leave 200s remaining and
                // store now minus 100s.
                ProfileManager.SetLastRefuelTime(vehicle, DateTime.UtcNow.AddSeconds(pointSecondsRemaining - ServiceManager.Settings.secondsPerFuel));
            }
        } 
        else
        {
            // At or above the maximum, fuel is reset to exactly maxFuel.
            ProfileManager.SetVehicleFuel(vehicle, vehicle.maxFuel);
        }
    }
    
    public static DateTime? GetRefuelCompleteTime(Vehicle vehicle)
    {
        var currFuel = GetVehicleFuel(vehicle);
        bool fullFuel = currFuel == vehicle.maxFuel;
        
        if(fullFuel)
        {
            return null;
        }
        
        var remainingFuelToFill = vehicle.maxFuel - currFuel;
        
        float pointSecondsRemaining = GetPointRechargeRemaining(vehicle);
        // The next point needs pointSecondsRemaining seconds and each later point a full
        // period. For example, 3 missing, 300s per point and 120s left gives 720s.
        float secondsRemaining = (remainingFuelToFill-1) * ServiceManager.Settings.secondsPerFuel + pointSecondsRemaining;
        
        // Returned in local time, while the stored timestamps are compared in UTC.
        return DateTime.Now.AddSeconds(secondsRemaining);
    }
    
    public static float GetPointRechargeRemaining(Vehicle vehicle)
    {
        var currFuel = GetVehicleFuel(vehicle);
        bool fullFuel = currFuel == vehicle.maxFuel;
        
        if(fullFuel)
        {
            return 0.0f;
        }
        
        var lastRefuelTime = ProfileManager.GetLastFuelRechargeTimeUTC(vehicle);
        var elapsedTime = DateTime.UtcNow - lastRefuelTime;
        var elapsedSeconds = elapsedTime.TotalSeconds;
        
        // Progress into the current point is the elapsed time modulo the period: 700s elapsed at
        // 300s per point gives 100s done and 200s left.
        var currSeconds = (float)elapsedSeconds % ServiceManager.Settings.secondsPerFuel;

        return ServiceManager.Settings.secondsPerFuel - currSeconds;
    }
}
