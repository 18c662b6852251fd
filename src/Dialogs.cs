using System;
using UnityEngine;

/// <summary>
/// The game's ready-made dialogs, opened through DialogManager.
/// </summary>
public static class Dialogs {
	/// <summary>
	/// Returns whether the internet is reachable.
	/// </summary>
	public static bool CheckInternet() {
		throw new NotImplementedException();
	}

	public static void PleaseWait() {
		throw new NotImplementedException();
	}

	/// <summary>
	/// Shows the please-wait dialog, then calls callback after delay seconds.
	/// </summary>
	public static void PleaseWait(float delay, Action callback) {
		throw new NotImplementedException();
	}

	public static void PurchasingWait() {
		throw new NotImplementedException();
	}

	public static void FetchingProductData() {
		throw new NotImplementedException();
	}

	public static void FetchProductDataFailed(Action onClose) {
		throw new NotImplementedException();
	}

	public static void PurchaseFailed() {
		throw new NotImplementedException();
	}

	public static void RaceForCoins() {
		throw new NotImplementedException();
	}

	/// <summary>
	/// The callback gets true when the player chose to buy coins.
	/// </summary>
	public static void NotEnoughCoins(Action<bool> callback) {
		throw new NotImplementedException();
	}

	public static void RefuelWithCoins(Vehicle vehicle, Action<bool> callback) {
		throw new NotImplementedException();
	}

	public static void VehiclePurchase(Vehicle vehicle, Action<bool> callback) {
		throw new NotImplementedException();
	}

	public static void UpgradePurchase(string titleKey, string textKey, Action<bool> callback) {
		throw new NotImplementedException();
	}

	public static void PurchasePlaneComplete(Vehicle vehicle) {
		throw new NotImplementedException();
	}

	/// <summary>
	/// The callback runs only when the player confirms.
	/// </summary>
	public static void ReplayRace(Action onConfirm) {
		throw new NotImplementedException();
	}

	public static void GateAlreadyUnlocked() {
		throw new NotImplementedException();
	}

	public static void GateUnlocked() {
		throw new NotImplementedException();
	}

	public static void NotEnoughStarsToUnlock(int cost, int stars) {
		throw new NotImplementedException();
	}

	/// <summary>
	/// The callback runs only when the player confirms the sign-in.
	/// </summary>
	public static void GameSocialAuth(Action onConfirm) {
		throw new NotImplementedException();
	}

	public static void GameSocialAuthFailed() {
		throw new NotImplementedException();
	}
}
