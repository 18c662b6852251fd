/*
 * Drives three NGUI sliders and a label that show the active vehicle's fuel, the fuel cost, and
 * progress toward the next recharged fuel point. Refresh reads its figures from FuelManager and,
 * while fuel is below maximum, loads a local countdown. Update decrements that countdown each
 * frame and redraws the recharge bar. When the countdown reaches zero, Update runs Refresh again
 * and raises onFuelRefresh.
 */
using UnityEngine;
using System;

public class FuelBar : MonoBehaviour
{
	public UISlider highlightBar;
	//way to represent fuel cost/fuel
	public UISlider fuelBar;
	//way to represent fuel/fuel
	public UISlider rechargeBar;
	//way to represent the cooldown until the next refresh			
	public UILabel value;
	//label to represent fuelbar value via text
	public Color highlightOk;
	public Color highlightInvalid;

	/// <summary>
	/// Raised only from Update after the countdown expires and Refresh has run; a direct call to
	/// Refresh does not raise it.
	/// </summary>
	public event Action onFuelRefresh;
	
	/// <summary>
	/// Seconds left until the next fuel point. It is null when fuel is full, and then Update stops
	/// counting.
	/// </summary>
	float? rechargeCooldown;
	float? rechargeTime;

	void Start()
	{
	
	}

	/// <summary>
	/// Recomputes from FuelManager on both pause and resume instead of relying on the frame-driven
	/// countdown.
	/// </summary>
	void OnApplicationPause(bool isPaused)
	{
		Refresh();
	}

	public void Refresh()
	{
        if (PlayState.current.activeVehicle == null) {
            return;
        }
		Vehicle vehicle = PlayState.current.activeVehicle;
		// Recalculated first, so the max, current and enough-fuel reads below all see the same
		// updated state.
		FuelManager.RecalculateFuel(vehicle);
		
		float maxFuel = FuelManager.GetMaxFuel(vehicle);
		float currentFuel = FuelManager.GetVehicleFuel(vehicle);
		bool hasEnoughFuel = FuelManager.hasEnoughFuel(vehicle);
		
			value.text = string.Format("{0}/{1}", currentFuel, maxFuel);
		
		fuelBar.value = (currentFuel / maxFuel);	
		
		// With enough fuel, the highlight matches the fuel bar in the OK colour. Otherwise it
		// shows the cost fraction in the invalid colour; a cost of 20 against a max of 100 gives
		// 0.2.
		if (hasEnoughFuel) {
			highlightBar.value = (currentFuel / maxFuel);
			highlightBar.foregroundWidget.color = highlightOk;
		} else {
			highlightBar.value = FuelManager.GetFuelCost()/maxFuel;
			highlightBar.foregroundWidget.color = highlightInvalid;
		}
		
		// Below max, the countdown is reloaded from FuelManager. At max, both values are cleared
		// so the recharge bar reads full and Update stops counting.
		if (currentFuel < maxFuel) {
			rechargeCooldown = FuelManager.GetPointRechargeRemaining(vehicle);
			rechargeTime = FuelManager.GetRechargeTime();
			UpdateRefreshBar();
		} else
		{
			rechargeTime = null;
			rechargeCooldown = null;
			UpdateRefreshBar();
		}
	}

	void Update()
	{
		if (rechargeCooldown != null)
		{
			rechargeCooldown -= Time.deltaTime;
			if (rechargeCooldown <= 0f)
			{
				Refresh();
				if (onFuelRefresh != null)
				{
					onFuelRefresh();
				}
			} else
			{
				UpdateRefreshBar();
			}
		}	
	}

	void UpdateRefreshBar()
	{
		if (rechargeCooldown != null) {
			// Fills as the countdown drains: 30 s left of a 120 s recharge gives 1 - 0.25 = 0.75.
			rechargeBar.value = 1 - ((float)rechargeCooldown/(float)rechargeTime);
		} else {
			rechargeBar.value = 1;
		}
	}
}
