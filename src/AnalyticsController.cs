/*
 * Turns each shop and in-app purchase step into one colon-separated design event sent through
 * GA.API.Design.NewEvent. The public methods differ only in the step word they pass to ShopEvent
 * or IAPEvent, and Awake publishes the component as Instance so callers can reach it.
 */
using System;
using UnityEngine;

/// <summary>
/// Reports shop and in-app purchase steps to analytics.
/// </summary>
public class AnalyticsController : MonoBehaviour {
	public enum ProductTypes {
		Vehicle,
		Upgrade,
		Refuel,
	}

	public static AnalyticsController Instance { get; private set; }

	void Awake() {
		Instance = this;
	}

	void OnDestroy() {
		// A newer component may already have replaced Instance in its own Awake, so the field is
		// cleared only while it still points here.
		if (Instance == this)
			Instance = null;
	}

	public void InspectShopPurchase(PricingTier price, ProductTypes type, string productId) {
		ShopEvent("Inspect", price, type, productId);
	}

	public void StartShopPurchase(PricingTier price, ProductTypes type, string productId) {
		ShopEvent("Start", price, type, productId);
	}

	public void CompleteShopPurchase(PricingTier price, ProductTypes type, string productId) {
		ShopEvent("Complete", price, type, productId);
	}

	public void FailShopPurchase(PricingTier price, ProductTypes type, string productId) {
		ShopEvent("Fail", price, type, productId);
	}

	public void CancelShopPurchase(PricingTier price, ProductTypes type, string productId) {
		ShopEvent("Cancel", price, type, productId);
	}

	public void AskIAP(StoreController.ProductEntry product) {
		IAPEvent("Ask", product);
	}

	public void StartIAP(StoreController.ProductEntry product) {
		IAPEvent("Start", product);
	}

	public void CompleteIAP(StoreController.ProductEntry product) {
		IAPEvent("Complete", product);
	}

	public void FailIAP(StoreController.ProductEntry product) {
		IAPEvent("Fail", product);
	}

	/// <summary>
	/// e.g. "Shop:Inspect:Vehicle:plane1:500", the last part being the coin price.
	/// </summary>
	void ShopEvent(string step, PricingTier price, ProductTypes type, string productId) {
		// The enum goes in by its name, as in "Vehicle"; a null productId leaves an empty field
		// between the colons.
		GA.API.Design.NewEvent("Shop:" + step + ":" + type + ":" + productId + ":" + price.value);
	}

	/// <summary>
	/// e.g. "IAP:Start:coins_small".
	/// </summary>
	void IAPEvent(string step, StoreController.ProductEntry product) {
		GA.API.Design.NewEvent("IAP:" + step + ":" + product.storeProduct.productId);
	}
}
