/*
 * Keeps one controller that authenticates the player through a Google Play social service and
 * forwards achievement, player-data and sync calls to it. Authentication starts silently in Init.
 * It can also be requested interactively through CheckAuthentication, which shows dialogs and arms
 * a countdown that Update runs down. On resume it is retried at most once per authReattemptTimeout
 * seconds. Service events drive OnAuthenticationFail and OnAuthenticationSuccess, which settle the
 * single pending authCallback; success also syncs leaderboards and service data.
 */
using UnityEngine;
using System;

/// <summary>
/// Plain holder of a player's id, names and avatar location, as returned by GetPlayerData.
/// </summary>
public class PlayerData {
    public string playerId;
    public string displayName;
    public string alias;
    public string avatarLocation;
}

public class GameSocialController : MonoBehaviour
{
	public static event Action onPlayerDataLoaded;
    private IGameSocialService service;
    private Action<bool> authCallback;
    /// <summary>
    /// Seconds left before an interactive authentication counts as failed; null when no interactive
    /// attempt is running.
    /// </summary>
    private float? currAuthTimeout = null;
    /// <summary>
    /// realtimeSinceStartup of the last silent authentication attempt, used to throttle retries on
    /// resume.
    /// </summary>
    private float? lastResumeAuthAttempt = null;
    public float authenticationTimeout = 15;
    private float authReattemptTimeout = 120;

    public static GameSocialController Instance
    {
		get;
		private set;
    }

    void Start()
    {
    }

    void Awake()
    {
        // Init creates the service before BindEvents subscribes to it, since BindEvents
        // dereferences service.
        if(Instance == null)
        {
            Instance = this;
            Init();
            BindEvents();
        }
        else
        {
            Destroy(this);
        }
    }
	
	void OnDestroy()
	{
		if(Instance != this) return;

		UnbindEvents();
		Instance = null;
        service.Disable();
	}

    private void Init()
    {
        // Stamping the attempt time in Init means a resume within authReattemptTimeout of startup,
        // 120s by default, does not authenticate again.
        service = new SocialServiceGooglePlay();
        service.Enable();
        lastResumeAuthAttempt = Time.realtimeSinceStartup; // don't want to evaluate on startup
        service.Authenticate();
    }

    public PlayerData GetPlayerData(string playerId)
    {
        return service.getPlayerInfo(playerId);
    }

    /// <summary>
    /// Checks authentication - this will call
    /// onAuthenticationSuccess immediately if not attempting this it will
    /// cause an authentication pop up so the user can manually log in.
    /// If already attempting this then it will fail if user fails to
    /// login within a timeout window
    /// </summary>
    public void CheckAuthentication(Action<bool> callback)
    {
        // Only one interactive attempt may be pending; a second caller gets false immediately.
        if(authCallback != null)
        {
            Debug.LogError("Could not authentication - authentication already in progress");
            callback(false);
            return;
        }
        if(service.isAuthenticated)
        {
            callback(true);
        }
        else
        {
            // The request starts only from the dialog's action; until then authCallback stays
            // null, so a later call is not rejected as in progress.
            Dialogs.GameSocialAuth(()=>{
                authCallback = (bool ok)=>{
                        Debug.Log("Authentication completed: "+ok);
                        DialogManager.Dismiss();
                        if(!ok){
                            Dialogs.GameSocialAuthFailed();
                        }
                        callback(ok);
                    };
                Dialogs.PleaseWait();
                Debug.Log ("Beginning Authentication request");
                // Arms the countdown in Update; with the default of 15, the attempt fails after 15
                // seconds of accumulated Time.deltaTime unless a service event arrives first.
                currAuthTimeout = authenticationTimeout;
                service.Authenticate();
            });
        }
    }
    
    public void ShowAchievements()
    {
        service.showAchievements();
    }

    public void UnlockAchievement(Achievement achievement)
    {
        if(achievement == null || string.IsNullOrEmpty(achievement.achievementId))
        {
            return;
        }
        service.unlockAchievement(achievement);
    }
    
    void Update()
    {
        if(currAuthTimeout.HasValue)
        {
            // Once the value reaches zero, OnAuthenticationFail sets it to null, so the timeout
            // fires only once.
            currAuthTimeout -= Time.deltaTime;
            if(currAuthTimeout.Value <= 0)
            {
                OnAuthenticationFail("Social Authentication Timeout");
            }
        }
    }

    private void OnAuthenticationFail(string error)
    {
        Debug.LogWarning("Failed to authenticate user with error: "+error);
        currAuthTimeout = null;
        if(authCallback != null)
        {
            // Cleared before invoking, so the callback can start a new CheckAuthentication without
            // being rejected as in progress.
            var cb = authCallback;
            authCallback = null;
            cb(false);
        }
    }

    private void OnAuthenticationSuccess()
    {
        Debug.Log("Authentication Successful");
        currAuthTimeout = null;
        if(authCallback != null)
        {
            var cb = authCallback;
            authCallback = null;
            cb(true);
        }
        // The syncs run on every success, including the silent startup attempt that has no pending
        // callback.
        LeaderboardController.Instance.SyncAll();
        service.Sync();
    }

    public string PlayerId
	{
		get {  return service.PlayerId;}
	}

    public bool isAuthenticated
    {
        get { return service.isAuthenticated;}
    }

	void service_OnPlayerDataLoaded ()
	{
		Debug.Log ("Controller has received onPlayerDataLoaded");
		if(onPlayerDataLoaded != null) onPlayerDataLoaded.Invoke();
	}

    void OnApplicationPause(bool isPaused)
    {
        if(!isPaused && Application.internetReachability != NetworkReachability.NotReachable)
        {
            if(currAuthTimeout != null)
            {
                Debug.Log("Already awaiting authentication");
            }
            else if(!isAuthenticated)
            {
                if(lastResumeAuthAttempt != null)
                {
                    // Example: with the startup stamp at 0, a resume at 90s skips, while a resume
                    // at 130s authenticates and restamps to 130.
                    var timeSinceLastAuthAttempt = Time.realtimeSinceStartup - lastResumeAuthAttempt.Value;
                    if(timeSinceLastAuthAttempt < authReattemptTimeout)
                    {
                        return;
                    }
                }
                Debug.Log ("Resuming app and authenticating");
                lastResumeAuthAttempt = Time.realtimeSinceStartup;
                // Resume attempts do not arm currAuthTimeout, so they have neither a timeout nor a
                // callback.
                service.Authenticate();
            }
            else if(isAuthenticated)
            {
                Debug.Log ("Resuming app and syncing leaderboard and social data");
                service.Sync();
                LeaderboardController.Instance.SyncAll();
            }
        }
    }

    private void BindEvents()
    {
        service.onAuthenticationFail += OnAuthenticationFail;
        service.onAuthenticationSuccess += OnAuthenticationSuccess;
		service.onPlayerDataLoaded += service_OnPlayerDataLoaded;
    }
    
    /// <summary>
    /// Unbinds any events we are listening to
    /// </summary>
    private void UnbindEvents()
    {
        service.onAuthenticationFail -= OnAuthenticationFail;
        service.onAuthenticationSuccess -= OnAuthenticationSuccess;
		service.onPlayerDataLoaded -= service_OnPlayerDataLoaded;
    }
}
