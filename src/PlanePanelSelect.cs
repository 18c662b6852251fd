/*
 * Drives the vehicle-selection panel. It shows the active vehicle's lock state, prices and fuel,
 * plus race or buy buttons, and turns presses into carousel moves, purchases, refuels or race
 * starts. Refresh reads PlayState.current.activeVehicle and rebuilds the whole view from
 * ProfileManager, FuelManager, StoreController and AdController. Refresh runs on enable, when the
 * store raises iapLoaded, and after purchase and refuel callbacks. Press handlers return early
 * while ControlManager.AllowInput is false, and successful purchases call Reset before Refresh.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(ControlGroup))]
public class PlanePanelSelect : MonoBehaviour
{
    /// <summary>
    /// Objects hidden while the vehicle is locked and shown again otherwise.
    /// </summary>
    public GameObject[] deactivateOnLocked;
    public UISprite theLock;
    public UILabel lockedReasonLabel;
	[HideInInspector]
	public ControlGroup controlGroup;

	public PlaneStatPanel statPanel;
	public PlaneCarrossel carrossel;
	
	PlaneSelectController planeSelectController;
	public ControlNumberLabel price;
    public UILabel realprice;
    public UILabel fuelCost;
    public UILabel raceLabel;
    public UILabel nofuelRaceLabel;
    public GameObject raceLabelCost;
    public UILabel normalFuel;
    public UILabel infiniteFuel;
    public UILabel reasonsToBuyPlaneLabel;
    public UILabel reasonsToBuyPlaneAgainLabel;

    public ControlButton buyButton;
    public ControlButton buyRealButton;

    public ControlButton raceButton;

    public GameObject priceRibbon;
    public GameObject realPriceRibbon;
    public GameObject watchVideo;

	// Bars
	public FuelBar fuelBar;

	void Awake()
	{
		planeSelectController = NGUITools.FindInParents<PlaneSelectController>(this.gameObject);
	}
	
	void Start()
	{
        // The subscription is removed in OnDestroy.
        StoreController.Instance.iapLoaded += RefreshAfterFoundIap;
	}

    void OnEnable()
    {
        // Skipped when no vehicle is active yet, because Refresh reads the active vehicle without
        // a null check.
        if (PlayState.current.activeVehicle != null) {
            Refresh();
        }
    }

    void OnDisable()
    {
        
    }

    void fuelBar_onFuelRefresh()
    {
        Refresh();
    }

    void RefreshAfterFoundIap()
    {
        if (PlayState.current.activeVehicle != null) {
            Refresh();
        }
    }

    void OnDestroy()
    {
        // Guarded against a null store instance at teardown.
        if (StoreController.Instance != null) {
            StoreController.Instance.iapLoaded -= RefreshAfterFoundIap;
        }
    }

	public void Refresh()
	{
		statPanel.Refresh();

        // Two separate flags are in play. isLocked, set by the carousel from the vehicle classes,
        // hides the panel behind a lock. isUnlocked, read from the profile, chooses between the
        // race layout and the buy layout.
        bool isUnlocked = ProfileManager.isVehicleUnlocked(PlayState.current.activeVehicle);

        // Locked: every object in deactivateOnLocked is hidden, the lock sprite is shown, and the
        // localized lock reason is displayed.
        if (PlayState.current.activeVehicle.isLocked)
        {
            foreach (GameObject go in deactivateOnLocked)
            {
                go.SetActive(false);
            }

            theLock.gameObject.SetActive(true);
            lockedReasonLabel.text = Localization.Get(PlayState.current.activeVehicle.lockedText);
        } else 
        {
            foreach (GameObject go in deactivateOnLocked)
            {
                go.SetActive(true);
            }
            theLock.gameObject.SetActive(false);

            // Owned vehicle: the race button is focused and the fuel cost is shown. The
            // watch-video option appears only when fuel is short and a rewarded video is ready; if
            // none is ready, caching one is started.
            if (isUnlocked)
            {
                raceButton.gameObject.SetActive(true);
                buyButton.gameObject.SetActive(false);
                buyRealButton.gameObject.SetActive(false);
                priceRibbon.gameObject.SetActive(false);
                realPriceRibbon.gameObject.SetActive(false);

                fuelCost.text = FuelManager.GetFuelCost().ToString();
                raceButton.Select();

                Vehicle vehicle = PlayState.current.activeVehicle;

                bool hasEnoughFuel = FuelManager.hasEnoughFuel(vehicle);

                bool videoReady = AdController.Instance.CanShowRewardedVideo();
                if (!videoReady)
                {
                    AdController.Instance.CacheVideo();
                }
                watchVideo.gameObject.SetActive(hasEnoughFuel == false && videoReady);

                // Owned but not bought with cash: the real-money button and ribbon stay visible,
                // and the buy-again text is formatted with the vehicle's default price value.
                if (ProfileManager.wasUnlockedWithCash(PlayState.current.activeVehicle.vehicleName) == false)
                {
                    buyRealButton.gameObject.SetActive(true);
                    realPriceRibbon.gameObject.SetActive(true);
                    // A null product falls back to the localized "No Internet" text. The iapLoaded
                    // subscription refreshes the panel again once store products load.
                    StoreController.ProductEntry realProduct = StoreController.Instance.GetProduct(PlayState.current.activeVehicle.myIap.productId);
                    if (realProduct != null)
                    {
                        realprice.text = realProduct.iapProduct.price;
                    }
                    else
                    {
                        realprice.text = Localization.Get("No Internet");
                    }
                    reasonsToBuyPlaneLabel.gameObject.SetActive(false);
                    reasonsToBuyPlaneAgainLabel.gameObject.SetActive(true);
                    reasonsToBuyPlaneAgainLabel.text = InsertNewLinesAtDashes(string.Format(Localization.Get("reasonstobuyplaneagain"), vehicle.price.defaultValue));
                }
                else
                {
                    reasonsToBuyPlaneLabel.gameObject.SetActive(false);
                    reasonsToBuyPlaneAgainLabel.gameObject.SetActive(false);
                }

                // The owned and not-owned branches set the same race and fuel labels: the no-fuel
                // race label and the infinite-fuel label are visible.
                nofuelRaceLabel.gameObject.SetActive(true);
                raceLabel.gameObject.SetActive(false);
                raceLabelCost.SetActive(false);
                infiniteFuel.gameObject.SetActive(true);
                normalFuel.gameObject.SetActive(false);
            } else {
                nofuelRaceLabel.gameObject.SetActive(true);
                raceLabel.gameObject.SetActive(false);
                raceLabelCost.SetActive(false);
                infiniteFuel.gameObject.SetActive(true);
                normalFuel.gameObject.SetActive(false);

                reasonsToBuyPlaneLabel.gameObject.SetActive(true);
                reasonsToBuyPlaneLabel.text = InsertNewLinesAtDashes(Localization.Get("reasonstobuyplane"));
                reasonsToBuyPlaneAgainLabel.gameObject.SetActive(false);
                raceButton.gameObject.SetActive(true);
                buyButton.gameObject.SetActive(true);
                buyRealButton.gameObject.SetActive(true);
                priceRibbon.gameObject.SetActive(true);
                StoreController.ProductEntry realProduct = StoreController.Instance.GetProduct(PlayState.current.activeVehicle.myIap.productId);
                if (realProduct != null)
                {
                    realprice.text = realProduct.iapProduct.price;
                }
                else
                {
                    realprice.text = Localization.Get("No Internet");
                }
                realPriceRibbon.gameObject.SetActive(true);
                watchVideo.gameObject.SetActive(false);
                // Shows the current price value, while the buy-again text above uses the default
                // value.
                price.value = PlayState.current.activeVehicle.price.value;
                buyButton.Select();
            }
        }
	}

	public void Reset()
	{
		statPanel.Reset();
	}
	
	/// <summary>
	/// One press does whatever the vehicle needs: it buys the vehicle if not owned, refuels if fuel
	/// is short, and otherwise races. In the first two cases, the race starts only from a
	/// successful callback.
	/// </summary>
	public void OnPress_Select()
	{
        if (!ControlManager.AllowInput)
        {
            return;
        }

        Action doRace = delegate() {
            TitleUI.LoadEvent();
        };

        if (!ProfileManager.isVehicleUnlocked(PlayState.current.activeVehicle))
        {
            // On success, the panel is rebuilt and previews are cleared before the race loads. A
            // declined purchase leaves the panel unchanged.
            ShopService.Purchase(
                carrossel.currentVehicle,
                delegate(bool purchased)
                {
                    if (purchased)
                    {
                        Reset();
                        Refresh();
                        planeSelectController.ClearPreviews();
                        doRace();
                    }
                }
            );
        }
        else if (!FuelManager.hasEnoughFuel(PlayState.current.activeVehicle))
        {
            // Refresh runs whether or not refuelling succeeded, so the fuel display updates either
            // way; only success starts the race.
            FuelManager.Refuel(
                PlayState.current.activeVehicle,
                delegate(bool refueled)
                {
                    Refresh();

                    if (refueled)
                    {
                        doRace();
                    }
                });
        }
        else
        {
            doRace();
        }
	}

    /// <summary>
    /// Real-money purchase. Success shows the completion dialog, rebuilds the panel and clears
    /// previews; failure shows a failure dialog and rebuilds the panel without clearing previews.
    /// </summary>
    public void OnPress_RealMoneyBuy()
    {
        if (!ControlManager.AllowInput)
        {
            return;
        }

        ShopService.PurchasePlaneWithRealMoney(
            carrossel.currentVehicle,
                delegate(bool purchased)
                {
                    if (purchased)
                    {
                        Dialogs.PurchasePlaneComplete(carrossel.currentVehicle);
                        Reset();
                        Refresh();
                        planeSelectController.ClearPreviews();
                    }
                    else
                    {
                        Dialogs.PurchaseFailed();
                        Reset();
                        Refresh();
                    }
                }
            );
    }
	
	/// <summary>
	/// Soft-currency purchase that does not race afterwards. Unlike OnPress_Select, it shows the
	/// completion dialog on success.
	/// </summary>
	public void OnPress_Buy()
	{
        if (!ControlManager.AllowInput)
        {
            return;
        }
		ShopService.Purchase(
			carrossel.currentVehicle,
			delegate(bool purchased) {
				if (purchased) {
                    Dialogs.PurchasePlaneComplete(carrossel.currentVehicle);
					Reset();
					Refresh();
					planeSelectController.ClearPreviews();
				} else {
					// Do nothing
				}
			}
		);
	}
    
	/// <summary>
	/// Ignored while input is blocked; the carousel also ignores moves during a transition.
	/// </summary>
	public void OnPress_Next()
	{
        if (!ControlManager.AllowInput)
        {
            return;
        }
		carrossel.Next();
	}
	
	public void OnPress_Prev()
	{
        if (!ControlManager.AllowInput)
        {
            return;
        }
		carrossel.Prev();
	}

    /// <summary>
    /// Here Action2 goes back through TitleUI, whereas the root panel goes back through the select
    /// controller.
    /// </summary>
    void OnPressAction2()
    {
		TitleUI.Back();
    }
	
	/// <summary>
	/// Left maps to Prev and right maps to Next. Because of the carousel's front insertion, Prev
	/// moves toward higher slot indices.
	/// </summary>
	void OnPressLeft()
	{
		OnPress_Prev();
	}
	
	void OnPressRight()
	{
		OnPress_Next();
	}

    /// <summary>
    /// Replaces each underscore with a newline followed by a dash and copies every other character
    /// through: "Fast_Agile" becomes "Fast", then "-Agile" on a new line.
    /// </summary>
    string InsertNewLinesAtDashes(string text) {
        string result = string.Empty;

        char[] chars = text.ToCharArray();

        for (int i=0; i<chars.Length; i++) {
            if (chars[i] == '_')
            {
                result += "\n-";
            }
            else
            {
                result += chars[i];   
            }
        }
        return result;
    }
}
