// Stand-in for the app store's billing plugin: StoreController always creates this service. Its
// answers are filled in a later issue; until then every call throws.
using System;
using System.Collections.Generic;

public class AndroidBillingService : IBillingService {
	public event Action<bool, List<IAPProduct>> onFetchComplete;
	public event Action<bool, IAPProduct> onPurchaseComplete;

	public bool isSupported {
		get { throw new NotImplementedException(); }
	}

	public bool hasData {
		get { throw new NotImplementedException(); }
	}

	public void Init() {
		throw new NotImplementedException();
	}

	public void Fetch(IEnumerable<string> productIds, Action<bool, List<IAPProduct>> callback) {
		throw new NotImplementedException();
	}

	public void Purchase(IAPProduct product, bool isConsumable, Action<bool, IAPProduct> callback) {
		throw new NotImplementedException();
	}

	public void RestorePurchases(Action<bool> callback) {
		throw new NotImplementedException();
	}
}
