/*
 * Runs in-game purchases paid in soft currency and, when the balance is short, offers to buy a
 * real-money coin pack through StoreController. Currency changes are written to ProfileManager
 * first, and then the matching static change event is raised so listeners can refresh.
 * ProcessPurchase is the shared core. The vehicle, upgrade, refuel and boost entry points open
 * their own confirmation dialog and report analytics around it. On success they apply the unlock.
 * The two Apply overloads credit rewards and billing purchases delivered from outside the shop
 * flow.
 */
using System;
using UnityEngine;

public static class ShopService
{
    public delegate void OnCurrenyChangeHandler();
    public delegate void OnNotEnoughCreditsHandler();

    public static event OnCurrenyChangeHandler OnSoftCurrencyChange;
    public static event OnCurrenyChangeHandler OnHardCurrencyChange;
    public static event OnNotEnoughCreditsHandler OnNotEnoughSoftCurrency;
    public static event OnNotEnoughCreditsHandler OnNotEnoughHardCurrency;

    /// <summary>
    /// Persists first and only then raises OnHardCurrencyChange, so handlers calling
    /// GetHardCurrency see the new total.
    /// </summary>
    public static void AddHardCurrency(int value)
    {
        Debug.Log("Adding hard currency " + value);
        ProfileManager.AddHardCurrency(value);
        if (OnHardCurrencyChange != null)
            OnHardCurrencyChange();
    }

    /// <summary>
    /// Replaces the balance instead of adding to it, then raises the same change event as
    /// AddHardCurrency.
    /// </summary>
    public static void SetHardCurrency(int value)
    {
        Debug.Log("Settings hard currency " + value);
        ProfileManager.SetHardCurrency(value);
        if (OnHardCurrencyChange != null)
            OnHardCurrencyChange();
    }

    public static int GetHardCurrency()
    {
        return ProfileManager.GetHardCurrency();
    }
    
    /// <summary>
    /// Negative values spend coins, as ProcessPurchase does with -tier.value; persists before
    /// raising OnSoftCurrencyChange.
    /// </summary>
    public static void AddSoftCurrency(int value)
    {
        Debug.Log("Adding soft currency " + value);
        ProfileManager.AddSoftCurrency(value);
        if (OnSoftCurrencyChange != null)
            OnSoftCurrencyChange();
    }
    
    public static int GetSoftCurrency()
    {
        return ProfileManager.GetSoftCurrency();
    }

    /// <summary>
    /// Decides in order: a free tier succeeds, then an affordable price is paid from coins, then an
    /// unsupported store fails, and otherwise the player is offered a coin pack. Example: price 500
    /// and balance 300 fall through to the coin-pack path with a shortfall of 200.
    /// </summary>
    static void ProcessPurchase(PricingTier tier, Action<bool> callback)
    {
        // Free tiers succeed without touching the balance or the store.
        if (tier.isFree)
        {
            callback(true);
            return;
        }

        // The comparison is inclusive, so a balance of exactly 500 pays a 500 price and leaves 0.
        if (GetSoftCurrency() >= tier.value)
        {
            AddSoftCurrency(-tier.value);

            callback(true);
        }
        else
        {
            // Without store support no coin pack can be bought, so the player is shown the
            // RaceForCoins dialog and the purchase fails.
            if (!StoreController.Instance.isSupported)
            {
                Dialogs.RaceForCoins();
                callback(false);
            }
            else
            {
                

                // Held as a lambda so it can run at once when product data is cached, or later
                // after a fetch. It reads the balance when it runs, not when it is created.
                Action doPurchase = () => {
                    // Returns the first configured pack that covers the shortfall; null if none
                    // covers it or that pack was not in the fetched product cache.
                    StoreController.ProductEntry coinPack = StoreController.Instance.FindCoinPack(tier);

                    if (coinPack == null)
                    {
                        Dialogs.PurchaseFailed();
                        callback(false);
                        return;
                    }

                    var coinsNeeded = tier.value - ProfileManager.GetSoftCurrency();
                    var msg1 = ServiceManager.Localise(LanguageKeys.NativePurchaseText);
                    // Positional slots for the localized text: {0} coins needed, {1} coins in the
                    // pack, {2} empty, {3} currency code, {4} price.
                    var msg = string.Format(msg1, coinsNeeded, coinPack.storeProduct.softCurrency, string.Empty, coinPack.iapProduct.currencyCode, coinPack.iapProduct.price);
                    var title = ServiceManager.Localise(LanguageKeys.NotEnoughCoins);
                    
                    var btnYes = ServiceManager.Localise(LanguageKeys.Yes);
                    var btnNo = ServiceManager.Localise(LanguageKeys.No);
                    
                    AnalyticsController.Instance.AskIAP(coinPack);

                    DialogManager.OpenNative(title, 
                        msg,
                        btnNo, () =>
                        {
                            callback(false);
                        },
                        btnYes, () =>
                        {
                            // This branch only deducts the tier price. Crediting the pack's coins
                            // is left to Apply(StoreProduct), which StoreController calls from its
                            // billing purchase-complete handler.
                            StoreController.Instance.Purchase(coinPack, (bool ok, StoreProduct product) =>
                            {
                                Debug.Log("Purchase complete in ShoppingService: "+ ok);
                                if (ok)
                                {
                                    AddSoftCurrency(-tier.value);
                                    callback(ok);
                                }
                                else
                                {
                                    Dialogs.PurchaseFailed();
                                    callback(false);
                                }
                            });
                        });
                };

                // With products cached the native offer opens directly; otherwise the
                // NotEnoughCoins dialog comes first, and data is fetched only if the player asks
                // to buy.
                if (StoreController.Instance.hasProductData)
                {
                    doPurchase();
                }
                else
                {
                    Dialogs.NotEnoughCoins((bool purchase) => {
                        if (purchase)
                        {
                            // When we clicked purchase it might not have been there.
                            if (!StoreController.Instance.hasProductData)
                            {
                                // Check internet connectivity before fetching
                                if (Dialogs.CheckInternet())
                                {

                                    Dialogs.FetchingProductData();

                                    // FetchOrWait joins a fetch already in progress or starts one.
                                    // The FetchingProductData dialog is dismissed before either
                                    // outcome is handled.
                                    StoreController.Instance.FetchOrWait((bool fetched) => {
                                        DialogManager.Dismiss();

                                        if (fetched)
                                        {
                                            doPurchase();
                                        }
                                        else
                                        {
                                            // The failure dialog is given DialogManager.Dismiss as
                                            // its close action, and the purchase reports false.
                                            Dialogs.FetchProductDataFailed(DialogManager.Dismiss);
                                            callback(false);
                                        }
                                    });
                                }
                                else
                                {
                                    callback(false);
                                }
                            }
                            else
                            {
                                doPurchase();
                            }
                        }
                        else
                        {
                            callback(false);
                        }
                    });
                }
            }
        }
    }

    /// <summary>
    /// Forwards unchanged; unlike the other entry points it shows no confirmation dialog and sends
    /// no analytics.
    /// </summary>
    public static void PurchaseBoost(PricingTier boostTier, Action<bool> callback)
    {
        ProcessPurchase(boostTier, callback);
    }

    /// <summary>
    /// Confirmation comes first. Declining reports a cancel and returns false, and accepting
    /// charges refuelPrice through ProcessPurchase. On success this method only reports analytics
    /// and passes true on.
    /// </summary>
    public static void RefuelWithCoins(Vehicle vehicle, Action<bool> callback)
    {
        AnalyticsController.Instance.InspectShopPurchase(vehicle.refuelPrice, AnalyticsController.ProductTypes.Refuel, vehicle.id);
        Dialogs.RefuelWithCoins(vehicle, (bool ok) =>
        {
            if (ok)
            {
                ProcessPurchase(vehicle.refuelPrice, (bool purchased) =>
                {
                    if (purchased)
                    {
                        AnalyticsController.Instance.CompleteShopPurchase(vehicle.refuelPrice, AnalyticsController.ProductTypes.Refuel, vehicle.id);
                        

                    }
                    else
                    {
                        AnalyticsController.Instance.FailShopPurchase(vehicle.refuelPrice, AnalyticsController.ProductTypes.Refuel, vehicle.id);
                    }
                    callback(purchased);
                });
            }
            else
            {
                AnalyticsController.Instance.CancelShopPurchase(vehicle.refuelPrice, AnalyticsController.ProductTypes.Refuel, vehicle.id);
                callback(false);
            }
        });
    }

    public static void PurchasePlaneWithRealMoney(Vehicle vehicle, Action<bool> callback)
    {
        if (ProfileManager.isVehicleUnlocked(vehicle) && ProfileManager.wasUnlockedWithCash(vehicle.vehicleName))
        {
            callback(true);
        }

        // The IAP product must be in StoreController's fetched cache; if it is not, the purchase
        // fails at once.
        if (StoreController.Instance.GetProduct(vehicle.myIap.productId) == null)
        {
            callback(false);
            return;
        }

        StoreController.Instance.Purchase(StoreController.Instance.GetProduct(vehicle.myIap.productId), (purchased, sp) =>
        {
            if (purchased)
            {
                
                // Record them as having spent some cash. This can be used to help determain if we should show adverts or not.
                ProfileManager.SpentCashDontShowAds = true;

                // The vehicle's default coin price is credited only the first time it is unlocked
                // with cash. SetUnlockedWithCash at the end marks it so later purchases skip the
                // credit.
                if (!ProfileManager.wasUnlockedWithCash(vehicle.vehicleName))
                {
                    AddSoftCurrency(vehicle.price.defaultValue);
                }

                GA.API.Design.NewEvent("Bought plane with coins:" + vehicle.vehicleName);

                ProfileManager.UnlockVehicle(vehicle);
                AchievementController.Instance.ReportUnlockVehicleChange(vehicle);
                AudioManager.Instance.PlaySoundGroup(AudioManager.SoundGroup.ui_buy);

                // Fills the newly bought vehicle's fuel to maxFuel.
                FuelManager.AddFuel(vehicle, vehicle.maxFuel);

                ProfileManager.SetUnlockedWithCash(vehicle.vehicleName);
            }
            else
            {

                GA.API.Design.NewEvent("Buy plane with coins failed:" + vehicle.vehicleName);

            }

            callback(purchased);
        });
    }

    /// <summary>
    /// Shows the confirmation dialog and dismisses it before acting. On confirm the vehicle price
    /// goes through ProcessPurchase and, on success, the vehicle is unlocked. On cancel only the
    /// analytics cancel is reported and the callback is not invoked.
    /// </summary>
    public static void Purchase(Vehicle vehicle, Action<bool> callback)
    {
        if (ProfileManager.isVehicleUnlocked(vehicle))
        {
            callback(true);
        }

        var productId = vehicle.id;
        AnalyticsController.Instance.InspectShopPurchase(vehicle.price, AnalyticsController.ProductTypes.Vehicle, productId);

        Dialogs.VehiclePurchase(vehicle, (bool doPurchase) => {
            DialogManager.Dismiss();

            if (doPurchase) {

                AnalyticsController.Instance.StartShopPurchase(vehicle.price, AnalyticsController.ProductTypes.Vehicle, productId);

                ProcessPurchase(vehicle.price, (bool purchased) => {

                    if (purchased) {
                        GA.API.Design.NewEvent("Bought plane with coins:"+ vehicle.vehicleName);
                        AnalyticsController.Instance.CompleteShopPurchase(vehicle.price, AnalyticsController.ProductTypes.Vehicle, productId);

                        ProfileManager.UnlockVehicle(vehicle);
                        AchievementController.Instance.ReportUnlockVehicleChange(vehicle);
                        AudioManager.Instance.PlaySoundGroup(AudioManager.SoundGroup.ui_buy);
                    }
                    else {
                        AnalyticsController.Instance.FailShopPurchase(vehicle.price, AnalyticsController.ProductTypes.Vehicle, productId);
                    }

                    callback(purchased);
                });
            }
            else {
                AnalyticsController.Instance.CancelShopPurchase(vehicle.price, AnalyticsController.ProductTypes.Vehicle, productId);
            }
        });
    }

    /// <summary>
    /// Charges the stat's upgrade tier from getUpgradePriceTier. The analytics id is the vehicle
    /// id, an underscore and the stat name, and on success the upgrade is unlocked through
    /// ProfileManager.UnlockUpgrade.
    /// </summary>
    public static void Purchase(Vehicle vehicle, StatType stat, Action<bool> callback)
    {
        var title = LanguageKeys.Get(stat);
        var text = LanguageKeys.GetDescription(stat);
        var upgradePrice = vehicle.getUpgradePriceTier(stat);
        var productId = vehicle.id+"_"+stat.ToString();
        AnalyticsController.Instance.InspectShopPurchase(vehicle.price, AnalyticsController.ProductTypes.Upgrade, productId);
        
        Dialogs.UpgradePurchase(title, text, (bool doPurchase) =>
        {
            DialogManager.Dismiss();
            if (doPurchase)
            {
                AnalyticsController.Instance.StartShopPurchase(vehicle.price, AnalyticsController.ProductTypes.Upgrade, productId);
                ProcessPurchase(upgradePrice, (bool purchased) =>
               {
                   if (purchased)
                   {
                       AnalyticsController.Instance.CompleteShopPurchase(vehicle.price, AnalyticsController.ProductTypes.Upgrade, productId);
                       AudioManager.Instance.PlaySoundGroup(AudioManager.SoundGroup.ui_buy);
                       ProfileManager.UnlockUpgrade(vehicle, stat, true);

                       AchievementController.Instance.ReportVehicleUpgradeChange(vehicle);
                       
                   }
                   else
                   {
                       AnalyticsController.Instance.FailShopPurchase(vehicle.price, AnalyticsController.ProductTypes.Upgrade, productId);
                   }

                callback(purchased);
               });
            }
            else
            {
                AnalyticsController.Instance.CancelShopPurchase(vehicle.price, AnalyticsController.ProductTypes.Upgrade, productId);
            }
    });        
    }
    

    /// <summary>
    /// Credits only a positive softCurrency; zero or negative reward amounts are ignored.
    /// </summary>
    public static void Apply(Reward reward)
    {
        Debug.Log("Shop Service Applying Reward "+ reward.rewardId);
        if (reward.softCurrency > 0)
        {
            AddSoftCurrency(reward.softCurrency);
        }
    }

    /// <summary>
    /// Handles a completed or restored billing product. A non-consumable with a plane unlocks that
    /// vehicle and fills its fuel. Any product with positive softCurrency, such as a coin pack,
    /// credits those coins.
    /// </summary>
    public static void Apply(StoreProduct p)
    {
        Debug.Log("Shop Service Applying Purchase " + p.productId);

        if (!p.isConsumable && p.plane != null)
        {
            Vehicle vehicle = p.plane;
            
            // Record them as having spent some cash. This can be used to help determain if we should show adverts or not.
            ProfileManager.SpentCashDontShowAds = true;

            // If the vehicle was already unlocked and not yet through cash, its default coin price
            // is credited back before it is marked as unlocked with cash.
            if (!ProfileManager.wasUnlockedWithCash(vehicle.vehicleName)
                && ProfileManager.isVehicleUnlocked(vehicle))
            {
                AddSoftCurrency(vehicle.price.defaultValue);
            }

            GA.API.Design.NewEvent("Restored purchase:" + vehicle.vehicleName);

            ProfileManager.UnlockVehicle(vehicle);
            AchievementController.Instance.ReportUnlockVehicleChange(vehicle);
            FuelManager.AddFuel(vehicle, vehicle.maxFuel);

            ProfileManager.SetUnlockedWithCash(vehicle.vehicleName);


        }

        if (p.softCurrency > 0)
        {
            AddSoftCurrency(p.softCurrency);
        }
    }
}
