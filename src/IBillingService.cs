using System;
using System.Collections.Generic;

/// <summary>
/// The app store's billing, as StoreController uses it. onFetchComplete is raised before the Fetch
/// callback, so the callback sees the caches StoreController rebuilds on that event.
/// </summary>
public interface IBillingService {
	event Action<bool, List<IAPProduct>> onFetchComplete;
	event Action<bool, IAPProduct> onPurchaseComplete;

	bool isSupported { get; }
	bool hasData { get; }

	void Init();
	void Fetch(IEnumerable<string> productIds, Action<bool, List<IAPProduct>> callback);
	void Purchase(IAPProduct product, bool isConsumable, Action<bool, IAPProduct> callback);
	/// <summary>
	/// The callback may be null.
	/// </summary>
	void RestorePurchases(Action<bool> callback);
}
