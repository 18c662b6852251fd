/*
 * Keeps one scene-wide Chartboost controller that caches and shows interstitials, rewarded videos
 * and the more-apps page through the Prime31 plugin. Awake claims the static Instance, subscribes
 * to the plugin events and initialises the SDK, and Start then requests caching for the configured
 * locations. Cache events fill two per-location dictionaries and the hasMoreApps flag. The Show
 * and Cache methods read these to choose between showing now and only requesting a cache. A
 * rewarded video reports its outcome through one stored callback, which the finish or fail event
 * clears before invoking.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ChartboostController : MonoBehaviour
{
	public string iosId;
	public string androidId;
	public string iosSignature;
	public string androidSignature;

	/// <summary>
	/// Only one video callback can be pending at a time; ShowVideo cancels an older one with false
	/// before storing the new one.
	/// </summary>
	private Action<bool> videoCallback;

	/// <summary>
	/// Per-location cache state: true after a cache event, false after a failed cache or once a
	/// video is shown; a location never seen reads as false.
	/// </summary>
	private Dictionary<string,bool> cachedInterstitals = new Dictionary<string, bool>();
	private Dictionary<string,bool> cachedVideos = new Dictionary<string, bool>();

	public static ChartboostController Instance
	{
		get;
		private set;
	}

	private bool hasMoreApps
	{
		get;
		set;
	}



	public List<string> preloadInterstitalList = new List<string>();
	public List<string> preloadVideoList = new List<string>();

	/// <summary>
	/// Runs after Awake, so the SDK has been initialised before these cache requests go out.
	/// </summary>
	private void Start()
	{
		foreach(var location in preloadInterstitalList)
		{
			Prime31.Chartboost.cacheInterstitial(location);
		}

		foreach(var videoLocation in preloadVideoList)
		{
			Prime31.Chartboost.cacheRewardedVideo(videoLocation);
		}
	}

	private void BindEvents()
	{
		// Listen to all impression-related events
		Prime31.Chartboost.didCacheMoreAppsEvent += cachedMoreApps;
		Prime31.Chartboost.didFailToCacheMoreAppsEvent += moreAppCacheFailed;
		Prime31.Chartboost.didFinishMoreAppsEvent += moreAppsFinished;

		Prime31.Chartboost.didFailToLoadRewardedVideoEvent += Chartboost_didFailToLoadRewardedVideoEvent;
		Prime31.Chartboost.didFinishRewardedVideoEvent += Chartboost_didFinishRewardedVideoEvent;
		Prime31.Chartboost.didCacheRewardedVideoEvent += Chartboost_didCacheRewardedVideoEvent;
		Prime31.Chartboost.didFinishInterstitialEvent += interstitalFinished;
		Prime31.Chartboost.didFailToCacheInterstitialEvent += Chartboost_didFailToCacheInterstitialEvent;
		Prime31.Chartboost.didCacheInterstitialEvent += Chartboost_didCacheInterstitialEvent;
	}

	private void UnbindEvents()
	{
		Prime31.Chartboost.didCacheMoreAppsEvent -= cachedMoreApps;
		Prime31.Chartboost.didFailToCacheMoreAppsEvent -= moreAppCacheFailed;
		Prime31.Chartboost.didFinishMoreAppsEvent -= moreAppsFinished;
		Prime31.Chartboost.didFailToLoadRewardedVideoEvent -= Chartboost_didFailToLoadRewardedVideoEvent;
		Prime31.Chartboost.didFinishRewardedVideoEvent -= Chartboost_didFinishRewardedVideoEvent;
		Prime31.Chartboost.didCacheRewardedVideoEvent -= Chartboost_didCacheRewardedVideoEvent;
		Prime31.Chartboost.didFinishInterstitialEvent -= interstitalFinished;
		Prime31.Chartboost.didFailToCacheInterstitialEvent -= Chartboost_didFailToCacheInterstitialEvent;
		Prime31.Chartboost.didCacheInterstitialEvent -= Chartboost_didCacheInterstitialEvent;
	}

	/// <summary>
	/// A duplicate removes only this component and returns before binding, so plugin events stay
	/// wired to the first instance. Events are bound before init and the first more-apps cache
	/// request, so handlers are in place for the results those calls produce.
	/// </summary>
	private void Awake()
	{
		if(Instance != null)
		{
			Destroy(this);
			return;
		}
		BindEvents();
		Instance = this;

		Debug.Log("Starting Chartboost");
		Prime31.Chartboost.init (androidId, androidSignature, iosId, iosSignature, true);
		Prime31.Chartboost.cacheMoreApps ("None");
	}

	private void OnDestroy()
	{
		// Only the registered instance unbinds, since a duplicate never bound anything.
		if(this == Instance)
		{
			Instance = null;
			UnbindEvents();
		}
	}

	/// <summary>
	/// ContainsKey guards the lookup so an unknown location gives false instead of throwing; a null
	/// location still throws from ContainsKey.
	/// </summary>
	public bool isCachedInterstital(string location)
	{
		return cachedInterstitals.ContainsKey(location) ? cachedInterstitals[location] : false; 
	}

	public bool isCachedVideo(string location)
	{
		return cachedVideos.ContainsKey(location) ? cachedVideos[location] : false; 
	}

	void Chartboost_didCacheInterstitialEvent (string location)
	{
		Debug.Log("Did cache interstital: "+location);
		cachedInterstitals[location] = true;
	}
	
	void Chartboost_didFailToCacheInterstitialEvent (string location, string reason)
	{
		Debug.Log("Failed to cache interstital: "+location+" : "+reason);
		cachedInterstitals[location] = false;
	}

	private void cachedMoreApps(string location)
	{
		Debug.Log("Cached more apps: "+location);
		hasMoreApps = true;
	}
	/// <summary>
	/// Closing the page clears the flag and requests a new cache at once, so ShowMoreGames can
	/// succeed again after didCacheMoreAppsEvent fires.
	/// </summary>
	private void moreAppsFinished(string location, string e)
	{
		Debug.Log("More apps finished: "+location+" - "+e);
		hasMoreApps = false;
		Prime31.Chartboost.cacheMoreApps("None");
	}

	/// <summary>
	/// Re-caches the same location after each interstitial and then requests Upsight content; it
	/// also runs when ShowInterstital's video completes.
	/// </summary>
	private void interstitalFinished(string location, string e)
	{
		Debug.Log("Interstital finished: "+location+" - "+e);
		Prime31.Chartboost.cacheInterstitial (location);
		UpsightController.Instance.RequestContent("reentered_menu");
	}

	private void moreAppCacheFailed(string location, string reason)
	{
		hasMoreApps = false;
		Debug.Log("Cache more apps failed: "+location+" : "+reason);
	}

	// This is called when a video fails and we need to cancel the callback
	void Chartboost_didFailToLoadRewardedVideoEvent (string location, string reason)
	{
		Debug.Log("Failed to load video: "+location+" : "+reason);
		if(videoCallback != null)
		{
			// The field is cleared before the callback runs, so a callback that starts another
			// ShowVideo keeps its new callback.
			var cb = videoCallback;
			videoCallback = null;
			cb(false);
		}
	}

	void Chartboost_didFinishRewardedVideoEvent (string location, string e)
	{
		Debug.Log("Video finished: "+location+" - "+e);
		if(videoCallback != null)
		{
			var cb = videoCallback;
			videoCallback = null;
			cb(true);
		}
		Prime31.Chartboost.cacheRewardedVideo(location);
	}

	void Chartboost_didCacheRewardedVideoEvent (string location)
	{
		Debug.Log("Did cache video: "+location);
		cachedVideos[location] = true;
	}

	/// <summary>
	/// A cached location is marked false before showing, so a repeat call before the next cache
	/// event takes the uncached branch. An uncached location gets a cache request and an immediate
	/// false.
	/// </summary>
	public void ShowVideo(string location, Action<bool> callback)
	{
		Debug.Log("Showing Video "+location);
		if(isCachedVideo(location))
		{
			if(videoCallback != null)
			{
				var cb = videoCallback;
				videoCallback = null;
				cb(false);
			}
			cachedVideos[location] = false;
			videoCallback = callback;
			Prime31.Chartboost.showRewardedVideo(location);
		}
		else
		{
			Debug.Log("No video available - chaching "+location);
			Prime31.Chartboost.cacheRewardedVideo(location);
			if(callback != null)
			{
				callback(false);
			}
		}
	}

	/// <summary>
	/// Plays through MyFyberManager, then reuses interstitalFinished with the boolean result folded
	/// into its log text.
	/// </summary>
	public void ShowInterstital(string location)
	{
		MyFyberManager.instance.PlayVideo((bool b) => 
			interstitalFinished(location, "from fyber : "+ b.ToString()));
	}

	/// <summary>
	/// Returns whether the page was shown; when nothing is cached it only requests a cache, so a
	/// later call can succeed.
	/// </summary>
	public bool ShowMoreGames()
	{
		Debug.Log("Showing more games");
		if(!hasMoreApps)
		{
			Prime31.Chartboost.cacheMoreApps("None");
			return false;
		}
		Prime31.Chartboost.showMoreApps("None");
		return true;
	}

	/// <summary>
	/// Skips the request when the location is already marked cached; CacheAd does the same for
	/// interstitials.
	/// </summary>
	public void CacheVideo(string location)
	{
		if(!isCachedVideo(location))
		{
			Prime31.Chartboost.cacheRewardedVideo(location);
		}
	}

	public void CacheAd(string location)
	{
		if(!isCachedInterstital(location))
		{
			Prime31.Chartboost.cacheInterstitial(location);
		}
	}
}
