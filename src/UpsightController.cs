/*
 * Keeps one persistent instance that feeds player statistics to the Upsight analytics and content
 * service and acts on its purchase and reward events. Counters for IAP coins, level reached,
 * upgrades, win streak and planes owned are read from PlayerPrefs at Start. The public methods
 * update them, write them back immediately and mirror them into a freshly built dimensions
 * dictionary. Start initialises the service and reports an app open, which OnApplicationPause
 * repeats on resume. Purchase prompts are routed to StoreController, and unlocked rewards become
 * soft currency.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UpsightController : MonoBehaviour {

	#region Properties
	public static UpsightController Instance { get; private set; }
    #endregion

    private const string iosToken 				= "YOUR_IOS_UPSIGHT_TOKEN"; 
    private const string iosSecret				= "YOUR_IOS_UPSIGHT_SECRET"; 
    private const string androidToken			= "YOUR_ANDROID_UPSIGHT_TOKEN"; 
    private const string androidSecret			= "YOUR_ANDROID_UPSIGHT_SECRET"; 
	private const string iapsBoughtKey			= "UpDiIap";
	private const string languageKey			= "UpDiLan";
	private const string atLevelKey				= "UpDiLev";
	private const string planeUpgradesKey		= "UpDiUpg";
	private const string winStreakKey			= "UpDiWin";
	private const string planesOwnedKey			= "UpDiPla";


	public  bool appOpenedAlready;

	#region Private properties
	private int iapsBought;
	private string language;
	private int atLevel;
	private int planeUpgrades;
	private int winStreak;
	private int planesOwned;
	private Dictionary<string, object> dimensions;
	#endregion
	

	#region Initialization
	void Awake () {
		// Duplicates destroy their whole game object, so the first instance survives scene loads
		// alone.
		if( Instance != null){
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	#endregion


	#region MonoBehaviour methods
	void Start(){
		LoadDimensions();
		Upsight.init(androidToken,androidSecret); 
		Upsight.requestAppOpen();
		UpsightManager.makePurchaseEvent += PurchaseMade;
	    UpsightManager.unlockedRewardEvent += UnlockedReward;
	}
	#endregion
	
	#region Private Methods
	/// <summary>
	/// Each counter defaults to 0 when absent; the language is neither stored nor included.
	/// </summary>
	private void LoadDimensions(){
		var newDimensions = new Dictionary<string, object>();
		iapsBought = PlayerPrefs.GetInt(iapsBoughtKey, 0);
		newDimensions.Add(iapsBoughtKey, iapsBought);
		
		atLevel = PlayerPrefs.GetInt(atLevelKey, 0);
		newDimensions.Add(atLevelKey, atLevel);
		
		planeUpgrades = PlayerPrefs.GetInt(planeUpgradesKey, 0);
		newDimensions.Add(planeUpgradesKey, planeUpgrades);

		winStreak = PlayerPrefs.GetInt(winStreakKey, 0);
		newDimensions.Add(winStreakKey, winStreak);

		planesOwned = PlayerPrefs.GetInt(planesOwnedKey, 0);
		newDimensions.Add(planesOwnedKey, planesOwned);

		this.dimensions = newDimensions;
	}

	/// <summary>
	/// Rebuilds a new dictionary from the in-memory fields rather than mutating the old one or
	/// rereading PlayerPrefs.
	/// </summary>
	private void ChangeDimensions(){
		var newDimensions = new Dictionary<string, object>();
		newDimensions.Add(iapsBoughtKey, iapsBought);
		newDimensions.Add(atLevelKey, atLevel);
		newDimensions.Add(planeUpgradesKey, planeUpgrades);
		newDimensions.Add(winStreakKey, winStreak);
		newDimensions.Add(planesOwnedKey, planesOwned);

		this.dimensions = newDimensions;
	}
	#endregion

	#region Public methods

	public void UpgradedPlane(){
		planeUpgrades ++;
		PlayerPrefs.SetInt(planeUpgradesKey, planeUpgrades);
		ChangeDimensions();
	}

	public void BoughtPlane(){
		planesOwned ++;
		PlayerPrefs.SetInt(planesOwnedKey, planesOwned);
		ChangeDimensions();
	}

	/// <summary>
	/// Adds the given coin amount, so this key accumulates coins rather than counting purchases.
	/// </summary>
	public void BoughtIAP(int coinsBought){
		iapsBought += coinsBought;
		PlayerPrefs.SetInt(iapsBoughtKey,iapsBought);
		ChangeDimensions();
	}

	/// <summary>
	/// Replaces spaces with underscores and lowercases the result, so Brazilian Portuguese becomes
	/// brazilian_portuguese; the value is kept only in memory.
	/// </summary>
	public void ChangedLanguage(string changeTo){
		string lan = string.Empty;
		char[] lanChar = changeTo.ToCharArray();
		foreach(char c in lanChar){
			if(c != ' '){
				lan += c;
			}
			else{
				lan += "_";
			}
		}
		language = lan.ToLower();
		Debug.Log("language has been changed to " +  language);
	}

	/// <summary>
	/// Only a higher level is recorded; equal or lower values leave the counter and storage
	/// untouched.
	/// </summary>
	public void ReachLevel(int levelReached){
		if(levelReached > atLevel){
			atLevel = levelReached;
			PlayerPrefs.SetInt(atLevelKey, atLevel);
			ChangeDimensions();
		}
	}

	/// <summary>
	/// The streak is signed: positive counts consecutive wins and negative counts consecutive
	/// losses. From 3, a loss gives -1, another loss gives -2, and then a win gives 1; from 0,
	/// either outcome starts at 1 or -1.
	/// </summary>
	public void EndedLevel(bool wasLevelWon){

		if(wasLevelWon){
			if(winStreak >= 0){
				winStreak ++;
			}
			else{
				winStreak = 1;
			}
		}
		else{
			if(winStreak <= 0){
				winStreak --;
			}
			else{
				winStreak = -1;
			}
		}
		PlayerPrefs.SetInt(winStreakKey, winStreak);
		ChangeDimensions();
	}
	#endregion

	void PurchaseMade(UpsightPurchase purchaseData){
	    
       StoreProduct buyingThisProduct = StoreController.Instance.GetStoreProductByStoreId(purchaseData.productIdentifier);
       
       // Without product data the store fetches first behind a wait dialog; if the internet check
       // fails, no purchase starts.
       if(!StoreController.Instance.hasProductData)
       {
           if(Dialogs.CheckInternet())
           {
               Dialogs.FetchingProductData();

               StoreController.Instance.FetchOrWait(delegate(bool fetched)
               {
                   DialogManager.Dismiss();
                 
                   if (fetched)
                   {
                       var product = StoreController.Instance.GetProduct(buyingThisProduct);
                       StoreController.Instance.Purchase(product, IAPFinished);
                   }
                   else
                   {
                       Dialogs.FetchProductDataFailed(DialogManager.Dismiss);
                   }
               });
           }
       }
       else 
       {
           var product = StoreController.Instance.GetProduct(buyingThisProduct);
           StoreController.Instance.Purchase(product, IAPFinished);
       }     
	}

    void UnlockedReward (UpsightReward reward) 
    {
        ShopService.AddSoftCurrency(reward.quantity);
    }

	/// <summary>
	/// A failure shows a purchase-failed dialog; success needs no further action here.
	/// </summary>
	void IAPFinished(bool success, StoreProduct product)
    {
        if (success)
        {
		}
        else
        {
            // Failed
            Dialogs.PurchaseFailed();
        }

        
    }
	
	void OnApplicationPause(bool pauseStatus){
		// False means the app is resuming, so another app open is reported.
		if(!pauseStatus){	
			Upsight.requestAppOpen();
		}
	}
	
	public void RequestContent(string location){
		// Appends the language, so main_menu with english gives main_menu_english; before
		// ChangedLanguage runs, the null language adds nothing after the underscore.
		location = location + "_" + language;
		Upsight.sendContentRequest(location, false, true, null);
	}

	 void OnDestroy() 
    {
        // Removing handlers this instance never added, as with a destroyed duplicate, has no
        // effect.
        UpsightManager.makePurchaseEvent -= PurchaseMade;
        UpsightManager.unlockedRewardEvent -= UnlockedReward;
    }
	 
}
