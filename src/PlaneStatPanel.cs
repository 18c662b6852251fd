using UnityEngine;

/// <summary>
/// Shows the stats of the active plane on the plane select panel: each base stat plus its upgrade
/// once bought.
/// </summary>
public class PlaneStatPanel : MonoBehaviour
{
	public ControlNumberLabel speed;
	public ControlNumberLabel acceleration;
	public ControlNumberLabel handling;
	public ControlNumberLabel special;

	public void Refresh()
	{
		Vehicle vehicle = PlayState.current.activeVehicle;

		speed.value = vehicle.defaultStats.enginePower + Upgrade(vehicle, StatType.Speed, vehicle.upgradeSpeedStats.enginePower);
		acceleration.value = vehicle.defaultStats.accelerationPower + Upgrade(vehicle, StatType.Acceleration, vehicle.upgradeAccelerationStats.accelerationPower);
		handling.value = vehicle.defaultStats.turnSpeed + Upgrade(vehicle, StatType.Handling, vehicle.upgradeHandlingStats.turnSpeed);
		special.value = vehicle.defaultStats.boostLevel1.speed + Upgrade(vehicle, StatType.Special, vehicle.upgradeBoostStats.boostLevel1.speed);
	}

	/// <summary>
	/// Clears the shown values until the next Refresh.
	/// </summary>
	public void Reset()
	{
		speed.value = 0;
		acceleration.value = 0;
		handling.value = 0;
		special.value = 0;
	}

	private float Upgrade(Vehicle vehicle, StatType stat, float delta)
	{
		return ProfileManager.isUpgradeUnlocked(vehicle, stat) ? delta : 0f;
	}
}
