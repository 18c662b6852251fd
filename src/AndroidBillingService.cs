// Stand-in for the app store's billing plugin (the Android store's in-app billing) that StoreController always
// creates: the store knows no products unless a test's call adds them, purchases answer unpaid unless a test's call
// sets them paid, and a restore reports again the non-consumables bought paid. Answers come at once.
using System;
using System.Collections.Generic;

public class AndroidBillingService : IBillingService {
	// The store's side is shared by every instance, as one store account would be.
	static readonly List<IAPProduct> storeProducts = new List<IAPProduct>();
	static readonly List<IAPProduct> owned = new List<IAPProduct>();
	static bool paid;

	public event Action<bool, List<IAPProduct>> onFetchComplete;
	public event Action<bool, IAPProduct> onPurchaseComplete;

	bool fetched;

	public bool isSupported {
		get { return true; }
	}

	public bool hasData {
		get { return fetched; }
	}

	public void Init() {
		// The stand-in has no connection to open.
	}

	// Answers with the asked-for products the store knows; an empty list when it knows none.
	public void Fetch(IEnumerable<string> productIds, Action<bool, List<IAPProduct>> callback) {
		List<IAPProduct> found = new List<IAPProduct>();
		foreach (string id in productIds) {
			IAPProduct product = storeProducts.Find(p => p.productId == id);
			if (product != null)
				found.Add(product);
		}
		fetched = true;

		if (onFetchComplete != null)
			onFetchComplete(true, found);
		if (callback != null)
			callback(true, found);
	}

	public void Purchase(IAPProduct product, bool isConsumable, Action<bool, IAPProduct> callback) {
		bool success = paid && product != null && storeProducts.Exists(p => p.productId == product.productId);
		if (success && !isConsumable && !owned.Exists(p => p.productId == product.productId))
			owned.Add(product);

		if (onPurchaseComplete != null)
			onPurchaseComplete(success, product);
		if (callback != null)
			callback(success, product);
	}

	public void RestorePurchases(Action<bool> callback) {
		foreach (IAPProduct product in owned) {
			if (onPurchaseComplete != null)
				onPurchaseComplete(true, product);
		}

		if (callback != null)
			callback(true);
	}

	// Only tests call this: the store forgets its products and purchases, and answers unpaid.
	public static void TestReset() {
		storeProducts.Clear();
		owned.Clear();
		paid = false;
	}

	// Only tests call this: the store knows a product at this display price.
	public static void TestAddProduct(string productId, string price, string currencyCode) {
		storeProducts.Add(new IAPProduct() { productId = productId, price = price, currencyCode = currencyCode });
	}

	// Only tests call this: purchases answer paid (or unpaid again).
	public static void TestSetPaid(bool isPaid) {
		paid = isPaid;
	}
}
