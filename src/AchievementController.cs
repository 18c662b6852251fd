using System;
using UnityEngine;

/// <summary>
/// Turns shop progress into achievement unlocks.
/// </summary>
public class AchievementController : MonoBehaviour {
	public static AchievementController Instance { get; private set; }

	void Awake() {
		Instance = this;
	}

	void OnDestroy() {
		if (Instance == this)
			Instance = null;
	}

	public void ReportUnlockVehicleChange(Vehicle vehicle) {
		throw new NotImplementedException();
	}

	public void ReportVehicleUpgradeChange(Vehicle vehicle) {
		throw new NotImplementedException();
	}
}
