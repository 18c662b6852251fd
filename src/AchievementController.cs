using System;
using UnityEngine;

/// <summary>
/// Turns shop progress into achievement unlocks.
/// </summary>
public class AchievementController : MonoBehaviour {
	public static AchievementController Instance { get; private set; }

	/// <summary>
	/// Reached when the player owns a plane from the shop. Left unset, it is not reported.
	/// </summary>
	public Achievement vehicleUnlocked;

	/// <summary>
	/// Reached when every upgrade of one plane is bought. Left unset, it is not reported.
	/// </summary>
	public Achievement vehicleFullyUpgraded;

	void Awake() {
		Instance = this;
	}

	void OnDestroy() {
		if (Instance == this)
			Instance = null;
	}

	public void ReportUnlockVehicleChange(Vehicle vehicle) {
		if (ProfileManager.isVehicleUnlocked(vehicle))
			Report(vehicleUnlocked);
	}

	public void ReportVehicleUpgradeChange(Vehicle vehicle) {
		foreach (StatType stat in Enum.GetValues(typeof(StatType))) {
			if (!ProfileManager.isUpgradeUnlocked(vehicle, stat))
				return;
		}
		Report(vehicleFullyUpgraded);
	}

	void Report(Achievement achievement) {
		if (achievement == null)
			return;
		Debug.Log("Achievement reached: " + achievement.achievementId);
		GameSocialController.Instance.UnlockAchievement(achievement);
	}
}
