using System;
using UnityEngine;

/// <summary>
/// The game's ready-made dialogs, opened through DialogManager. Their texts are localised keys.
/// Pressing a button closes the dialog before the callback runs, except for VehiclePurchase and
/// UpgradePurchase, whose callers dismiss them. Wait dialogs have no buttons.
/// </summary>
public static class Dialogs {
	/// <summary>
	/// Returns whether the internet is reachable.
	/// </summary>
	public static bool CheckInternet() {
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public static void PleaseWait() {
		Wait("PLEASE_WAIT");
	}

	/// <summary>
	/// Shows the please-wait dialog, then calls callback after delay seconds. The dialog stays
	/// open; dismissing it first drops the callback.
	/// </summary>
	public static void PleaseWait(float delay, Action callback) {
		Dialog dialog = Wait("PLEASE_WAIT");
		dialog.StartCoroutine(dialog.CallAfter(delay, callback));
	}

	public static void PurchasingWait() {
		Wait("PURCHASING");
	}

	public static void FetchingProductData() {
		Wait("FETCHING_PRODUCT_DATA");
	}

	public static void FetchProductDataFailed(Action onClose) {
		Notice("FETCH_PRODUCT_DATA_FAILED", Text("FETCH_PRODUCT_DATA_FAILED_TEXT"), onClose);
	}

	public static void PurchaseFailed() {
		Notice("PURCHASE_FAILED", Text("PURCHASE_FAILED_TEXT"), null);
	}

	public static void RaceForCoins() {
		Notice(LanguageKeys.NotEnoughCoins, Text("RACE_FOR_COINS_TEXT"), null);
	}

	/// <summary>
	/// The callback gets true when the player chose to buy coins.
	/// </summary>
	public static void NotEnoughCoins(Action<bool> callback) {
		Confirm(LanguageKeys.NotEnoughCoins, Text("NOT_ENOUGH_COINS_TEXT"), callback, true);
	}

	public static void RefuelWithCoins(Vehicle vehicle, Action<bool> callback) {
		Confirm("REFUEL", Text("REFUEL_WITH_COINS_TEXT", vehicle.vehicleName, vehicle.refuelPrice.value), callback, true);
	}

	public static void VehiclePurchase(Vehicle vehicle, Action<bool> callback) {
		Confirm("BUY_PLANE", Text("BUY_PLANE_TEXT", vehicle.vehicleName, vehicle.price.value), callback, false);
	}

	public static void UpgradePurchase(string titleKey, string textKey, Action<bool> callback) {
		Confirm(titleKey, Text(textKey), callback, false);
	}

	public static void PurchasePlaneComplete(Vehicle vehicle) {
		Notice("PURCHASE_COMPLETE", Text("PURCHASE_PLANE_COMPLETE_TEXT", vehicle.vehicleName), null);
	}

	/// <summary>
	/// The callback runs only when the player confirms.
	/// </summary>
	public static void ReplayRace(Action onConfirm) {
		Confirm(LanguageKeys.Replay, Text("REPLAY_RACE_TEXT"), OnYes(onConfirm), true);
	}

	public static void GateAlreadyUnlocked() {
		Notice(LanguageKeys.Unlocked, Text("GATE_ALREADY_UNLOCKED_TEXT"), null);
	}

	public static void GateUnlocked() {
		Notice(LanguageKeys.Unlocked, Text("GATE_UNLOCKED_TEXT"), null);
	}

	public static void NotEnoughStarsToUnlock(int cost, int stars) {
		Notice(LanguageKeys.Locked, Text("NOT_ENOUGH_STARS_TEXT", cost, stars), null);
	}

	/// <summary>
	/// The callback runs only when the player confirms the sign-in.
	/// </summary>
	public static void GameSocialAuth(Action onConfirm) {
		Confirm("SIGN_IN", Text("SIGN_IN_TEXT"), OnYes(onConfirm), true);
	}

	public static void GameSocialAuthFailed() {
		Notice("SIGN_IN_FAILED", Text("SIGN_IN_FAILED_TEXT"), null);
	}

	static string Text(string key, params object[] args) {
		return ServiceManager.Localise(key, args.Length > 0 ? args : null);
	}

	static Dialog Wait(string titleKey) {
		return DialogManager.Show(Text(titleKey), null, null, null, null, null, false, false);
	}

	/// <summary>
	/// One OK button, which closes the dialog, then runs onClose if given.
	/// </summary>
	static void Notice(string titleKey, string text, Action onClose) {
		DialogManager.Show(Text(titleKey), text, Text("OK"), onClose, null, null, false, true);
	}

	/// <summary>
	/// No and Yes buttons, giving false and true.
	/// </summary>
	static void Confirm(string titleKey, string text, Action<bool> callback, bool closeOnPress) {
		DialogManager.Show(Text(titleKey), text, Text(LanguageKeys.No), () => callback(false), Text(LanguageKeys.Yes), () => callback(true), false, closeOnPress);
	}

	static Action<bool> OnYes(Action onConfirm) {
		return (bool yes) => {
			if (yes) onConfirm();
		};
	}
}
