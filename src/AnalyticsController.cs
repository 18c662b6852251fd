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
		if (Instance == this)
			Instance = null;
	}

	public void InspectShopPurchase(PricingTier price, ProductTypes type, string productId) {
		throw new NotImplementedException();
	}

	public void StartShopPurchase(PricingTier price, ProductTypes type, string productId) {
		throw new NotImplementedException();
	}

	public void CompleteShopPurchase(PricingTier price, ProductTypes type, string productId) {
		throw new NotImplementedException();
	}

	public void FailShopPurchase(PricingTier price, ProductTypes type, string productId) {
		throw new NotImplementedException();
	}

	public void CancelShopPurchase(PricingTier price, ProductTypes type, string productId) {
		throw new NotImplementedException();
	}

	public void AskIAP(StoreController.ProductEntry product) {
		throw new NotImplementedException();
	}

	public void StartIAP(StoreController.ProductEntry product) {
		throw new NotImplementedException();
	}

	public void CompleteIAP(StoreController.ProductEntry product) {
		throw new NotImplementedException();
	}

	public void FailIAP(StoreController.ProductEntry product) {
		throw new NotImplementedException();
	}
}
