/*
 * Wraps a billing service, an AndroidBillingService created by the first instance's Awake, and
 * caches fetched in-app products as ProductEntry pairs. Each pair joins a billing product with the
 * game's matching StoreProduct. Start begins the first fetch, and the fetch-complete handler
 * rebuilds two dictionaries, one keyed by device product id and one by the game's product id.
 * Purchase shows a wait dialog, records analytics and calls back after the dialog is dismissed.
 * The purchase-complete handler separately applies successful purchases through ShopService.Apply
 * and commits the profile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StoreController : MonoBehaviour
{
    public static readonly string ERROR_TIMEOUT = "ERROR_TIMEOUT";

    /// <summary>
    /// Serializable so it can be edited on the component through editorSettings; fetchTime and
    /// purchaseTime default to 5.
    /// </summary>
    [Serializable]
    public class EditorBillingSettings
    {
        public bool fetched;
        public bool error;
        public int activePurchases;
        public int activeFetches;
        public List<EditorBillingService.IAPProductData> iapProducts;
        public float fetchTime = 5f;
        public float purchaseTime = 5f;
    }

    /// <summary>
    /// hasValue checks only iapProduct; storeProduct is null when no configured store item matched
    /// the device product id.
    /// </summary>
    public class ProductEntry
    {
        public IAPProduct iapProduct;
        public StoreProduct storeProduct;

        public bool hasValue
        {
            get
            {
                return iapProduct != null;
            }
        }
    }

    /// <summary>
    /// Static, so every instance shares the service created by the first instance's Awake.
    /// </summary>
    private static IBillingService billingService;

    public EditorBillingSettings editorSettings;

    /// <summary>
    /// Keyed by device product id and holds every fetched product; null until a successful fetch
    /// and after Clear.
    /// </summary>
    private Dictionary<string, ProductEntry> productBillingCache;
    /// <summary>
    /// Keyed by the game's StoreProduct.productId; GetProduct and hasProductData read this one.
    /// </summary>
    private Dictionary<string, ProductEntry> productCache;

    public Action iapLoaded;

    public event Action<bool> onFetchComplete;

    /// <summary>
    /// False both before any successful fetch (null) and when a fetch returned no products (empty).
    /// </summary>
    public bool hasProductData
    {
        get
        {
            return productCache != null && productCache.Count > 0;
        }
    }

    public bool isSupported
    {
        get
        {
            return billingService.isSupported;
        }
    }

    /// <summary>
    /// Needs a completed fetch; productCache is null before then and Select would throw.
    /// </summary>
    public List<ProductEntry> GetProducts()
    {
        return productCache.Select(p => p.Value).ToList();
    }

    public bool fetchFailed { get; private set; }

    public bool isFetching { get; private set; }

    public static StoreController Instance { get; private set; }

    void Awake()
    {
        if (Instance != null)
            return;

        Instance = this;

        billingService = new AndroidBillingService();
        billingService.Init();
        // Handlers are attached after Init and stay attached; OnDestroy does not detach them.
        billingService.onFetchComplete += billingService_fetchComplete;
        billingService.onPurchaseComplete += billingService_purchaseComplete;
    }

    void Start()
    {
        Fetch(null);
    }

    void billingService_purchaseComplete(bool success, IAPProduct product)
    {
        if (success)
        {
            // The product must have been fetched, because the lookup uses its device id in
            // productBillingCache; Commit then persists the applied changes.
            ShopService.Apply(productBillingCache[product.productId].storeProduct);
            ProfileManager.Commit();
        }
        else
        {
            Debug.LogError("Purchase Failed for product " + (product == null ? string.Empty : product.productId));
        }
    }

    /// <summary>
    /// On failure the existing caches are kept and iapLoaded is not called, but onFetchComplete
    /// still gets false.
    /// </summary>
    void billingService_fetchComplete(bool success, List<IAPProduct> productList)
    {
        isFetching = false;

        if (success)
        {
            productCache = new Dictionary<string, ProductEntry>();
            productBillingCache = new Dictionary<string, ProductEntry>();

            if (productList != null)
            {
                foreach (IAPProduct iapProduct in productList)
                {
                    IAPProduct current = iapProduct;
                    ProductEntry entry = new ProductEntry()
                    {
                        iapProduct = current,
                        storeProduct = ServiceManager.Settings.storeItems.SingleOrDefault(sp => sp.deviceProductId == current.productId)
                    };

                    // Every fetched product is stored here whether or not a store item matched.
                    productBillingCache[current.productId] = entry;

                    if (entry.hasValue)
                    {
                        productCache[entry.storeProduct.productId] = entry;
                    }
                }
            }

            if (iapLoaded != null)
                iapLoaded();
        }

        if (onFetchComplete != null)
            onFetchComplete(success);
    }

    void OnDestroy()
    {
        if (Instance != this)
            return;

        Instance = null;
    }

    /// <summary>
    /// Starts a billing fetch only when there is no data and none in flight. Otherwise a given
    /// callback waits in WaitForFetch and then receives hasProductData. A fresh fetch's callback
    /// gets the raw success flag.
    /// </summary>
    public void Fetch(Action<bool> callback = null)
    {
        if (!hasProductData && !isFetching)
        {
            fetchFailed = false;
            isFetching = true;

            billingService.Fetch(ServiceManager.Settings.GetDeviceStoreItemIds(), (bool success, List<IAPProduct> data) =>
            {
                // Cleared both here and in billingService_fetchComplete, so waiters resume
                // whichever runs first.
                isFetching = false;

                if (callback != null)
                    callback(success);
            });
        }
        else if (callback != null)
        {
            StartCoroutine(WaitForFetch(callback));
        }
    }

    /// <summary>
    /// With both caches null, hasProductData is false and the next Fetch contacts the billing
    /// service again.
    /// </summary>
    public void Clear()
    {
        productCache = null;
        productBillingCache = null;
    }

    /// <summary>
    /// Polls once per frame until no fetch is in flight.
    /// </summary>
    IEnumerator WaitForFetch(Action<bool> callback)
    {
        while (isFetching)
            yield return null;

        callback(hasProductData);
    }

    /// <summary>
    /// When idle, Fetch either starts a fetch or, with data already cached, reports true after one
    /// coroutine step.
    /// </summary>
    public void FetchOrWait(Action<bool> callback)
    {
        if (!isFetching)
        {
            Fetch(callback);
        }
        else
        {
            StartCoroutine(WaitForFetch(callback));
        }
    }

    /// <summary>
    /// Example: price 500 and 300 coins give a shortfall of 200, and the first pack in coinPacks
    /// order with at least 200 coins wins. If the balance already covers the price, the first pack
    /// is returned. The result is null if that pack was not fetched.
    /// </summary>
    public ProductEntry FindCoinPack(PricingTier price)
    {
        int currentCoins = ProfileManager.GetSoftCurrency();
        int coinsNeeded = price.value - currentCoins;

        foreach (StoreProduct coinPack in ServiceManager.Settings.coinPacks)
        {
            if (coinsNeeded <= coinPack.softCurrency)
                return GetProduct(coinPack.productId);
        }

        return null;
    }

    /// <summary>
    /// The consumable flag comes from the StoreProduct. completionHandler runs only after the wait
    /// dialog is dismissed with a 1-second argument.
    /// </summary>
    public void Purchase(ProductEntry p, Action<bool, StoreProduct> completionHandler)
    {
        AnalyticsController.Instance.StartIAP(p);
        Dialogs.PurchasingWait();

        billingService.Purchase(p.iapProduct, p.storeProduct.isConsumable, (bool success, IAPProduct iapProduct) =>
        {
            if (success)
            {
                ProfileManager.SpentCashDontShowAds = true;
                AnalyticsController.Instance.CompleteIAP(p);
            }
            else
            {
                AnalyticsController.Instance.FailIAP(p);
            }

            DialogManager.Dismiss(1f, () =>
            {
                completionHandler(success, p.storeProduct);
            });
        });
    }

    public void RestorePurchases(Action<bool> callback = null)
    {
        StartCoroutine(doRestore(callback));
    }

    /// <summary>
    /// Waits one second, then fetches first when the billing service reports no data, and restores
    /// only if that fetch succeeds.
    /// </summary>
    IEnumerator doRestore(Action<bool> callback = null)
    {
        yield return new WaitForSeconds(1f);

        if (!billingService.hasData)
        {
            Fetch((bool success) =>
            {
                if (success)
                {
                    billingService.RestorePurchases(callback);
                }
                else if (callback != null)
                {
                    callback(false);
                }
            });
        }
        else
        {
            billingService.RestorePurchases(callback);
        }
    }

    /// <summary>
    /// Searches only coinPacks and matches on androidProductId; null when none matches.
    /// </summary>
    public StoreProduct GetStoreProductByStoreId(string storeId)
    {
        foreach (StoreProduct coinPack in ServiceManager.Settings.coinPacks)
        {
            if (coinPack.androidProductId == storeId)
                return coinPack;
        }

        return null;
    }

    public ProductEntry GetProduct(StoreProduct product)
    {
        return GetProduct(product.productId);
    }

    /// <summary>
    /// Null when nothing has been fetched or the id is not cached.
    /// </summary>
    public ProductEntry GetProduct(string productId)
    {
        if (productCache == null || !productCache.ContainsKey(productId))
            return null;

        return productCache[productId];
    }
}
