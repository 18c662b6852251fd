/*
 * Wraps the Prime31 Twitter plugin in a single scene instance that logs in, posts status updates
 * and reports each outcome through one pending callback. Awake registers the first instance and
 * binds the plugin's login, request and tweet-sheet events, and OnDestroy unbinds them only for
 * that instance. Post checks connectivity, logs in when not connected, then asks the user to
 * confirm the text in a dialog. StartModalRequest shows a wait dialog and stores the callback, and
 * the next plugin event passes its result to CompleteModalRequest, which dismisses dialogs and
 * fires that callback once.
 */
using System;
using UnityEngine;
using Prime31;

public class TwitterController : MonoBehaviour {

    public static TwitterController Instance { get; private set; }

    public string twitterKey = "YOUR_TWITTER_CONSUMER_KEY";
    public string twitterSecret = "YOUR_TWITTER_CONSUMER_SECRET";

    void Init()
    {
        Prime31.TwitterCombo.init(twitterKey, twitterSecret);
    }

    void OnDestroy()
    {
        // A destroyed non-registered instance never bound events, so it must not clear Instance or
        // unbind the live instance's handlers.
        if (Instance != this) return;
        Instance = null;
        UnbindEvents();
    }

    void Awake()
    {
        // Later instances return here without binding events, so only the registered instance
        // receives plugin callbacks.
        if (Instance != null) return;
        Instance = this;
        BindEvents();
        Init();
    }

    private Action<bool> activeCallback;

    private bool? _canUseTweetSheet;

    /// <summary>
    /// Caches its answer after the first read; as written the first read stores false, so Post
    /// always takes the confirmation-dialog branch.
    /// </summary>
    private bool canUseTweetSheet
    {
        get
        {
            Debug.Log("Checking if can use tweet sheet");
            if (_canUseTweetSheet != null)
            {
                Debug.Log("Tweet Sheet: " + ((_canUseTweetSheet == true) ? "Supported" : "Not Supported"));
                return _canUseTweetSheet.Value;
            }

            _canUseTweetSheet = false;
            return _canUseTweetSheet.Value;
        }
    }

    /// <summary>
    /// Fills the localized king template with the track name, the event type name and the result,
    /// in that order, and only logs the outcome.
    /// </summary>
    public void KingPost(AbstractEvent e, string result) {
        Instance.Post (string.Format(ServiceManager.Localise(LanguageKeys.TwitterKing, null), ServiceManager.Localise(e.track.name, null), ServiceManager.Localise(LanguageKeys.Get(e.EventType), null), result), delegate(bool ok){
            Debug.Log ("Tweet " + (ok ? "ok" : "failed"));
        });
    }

    /// <summary>
    /// Same as KingPost, but the post-race template receives the result first, then the track name
    /// and the event type.
    /// </summary>
    public void PostRacePost(AbstractEvent e, string result) {
        Instance.Post (string.Format(ServiceManager.Localise(LanguageKeys.TwitterPostRace, null), result, ServiceManager.Localise(e.track.name, null), ServiceManager.Localise(LanguageKeys.Get(e.EventType), null)), delegate(bool ok){
            Debug.Log ("Tweet " + (ok ? "ok" : "failed"));
        });
    }

    public void Post(string message, Action<bool> callback = null) {

        if (!Dialogs.CheckInternet())
        {
            if (callback != null) 
                callback(false);
            return;
        }

        // Runs either directly or as the login callback; StartModalRequest then replaces the
        // pending callback with the caller's, so the later request event reports the post result.
        Action<bool> afterLogin = delegate(bool ok)
        {
            if (ok)
            {
                StartModalRequest(callback);
                if (canUseTweetSheet)
                {
                }
                else
                {
                    Debug.Log("Tweet sheet not supported");
                    // Tweet dismisses the dialog and sends the status, and its result arrives
                    // through requestDidFinish or requestDidFail. Cancel completes the request as
                    // failed.
                    DialogManager.Open("Twitter",
                        message,
                        "Tweet",
                        delegate
                        {
                            DialogManager.Dismiss();
                            Prime31.TwitterCombo.postStatusUpdate(message);
                        },
                        "Cancel",
                        delegate
                        {
                            DialogManager.Dismiss();
                            CompleteModalRequest(false);
                        }, false);
                }
            }
            else
            {
                if (callback != null) 
                    callback(false);
            }
        };

        // NB: Don't bother if we're already logged into Twitter
        if (canUseTweetSheet || isConnected)
        {
            afterLogin(true);
        }
        else
        {
            Login(afterLogin);
        }
    }

    void BindEvents()
    {
        Prime31.TwitterManager.loginSucceededEvent += TwitterManager_loginSucceededEvent;
        Prime31.TwitterManager.loginFailedEvent += TwitterManager_loginFailedEvent;
        Prime31.TwitterManager.requestDidFinishEvent += TwitterManager_requestDidFinishEvent;
        Prime31.TwitterManager.requestDidFailEvent += TwitterManager_requestDidFailEvent;
        Prime31.TwitterManager.tweetSheetCompletedEvent += TwitterManager_tweetSheetCompletedEvent;
    }

    void UnbindEvents()
    {
        Prime31.TwitterManager.loginSucceededEvent -= TwitterManager_loginSucceededEvent;
        Prime31.TwitterManager.loginFailedEvent -= TwitterManager_loginFailedEvent;
        Prime31.TwitterManager.requestDidFinishEvent -= TwitterManager_requestDidFinishEvent;
        Prime31.TwitterManager.requestDidFailEvent -= TwitterManager_requestDidFailEvent;
        Prime31.TwitterManager.tweetSheetCompletedEvent -= TwitterManager_tweetSheetCompletedEvent;
    }

    public bool isConnected
    {
        get
        {
            return Prime31.TwitterCombo.isLoggedIn();
        }
    }

    void TwitterManager_tweetSheetCompletedEvent(bool result)
    {
        CompleteModalRequest(result);
        Debug.Log("Tweet Sheet Completed - " + result);
    }

	void TwitterManager_requestDidFailEvent( string error )
	{
        CompleteModalRequest(false);
        Debug.LogError("Twitter Request Failed: " + error);
	}
	
	
	void TwitterManager_requestDidFinishEvent( object result )
	{
        CompleteModalRequest(true);
        Debug.Log("Twitter Request OK - " + (result == null ? "NULL" : result.ToString()) );
	}


	void TwitterManager_loginFailedEvent( string error )
	{
        CompleteModalRequest(false);
        Debug.LogError("Twitter Login Failed: " + error);
	}
	
	
	void TwitterManager_loginSucceededEvent( object result )
	{
        CompleteModalRequest(true);
        Debug.Log("Twitter Login OK - " + (result == null ? "NULL" : result.ToString()) );
	}

	public void Login(Action<bool> callback = null)
	{
        if (!Dialogs.CheckInternet())
        {
            if (callback != null)
                callback(false);
            return;
        }

        // Stores the callback before opening the login dialog so the loginSucceeded or loginFailed
        // event can deliver the result.
        StartModalRequest(callback);

        Prime31.TwitterCombo.showLoginDialog();
	}

	public void Logout(Action<bool> callback = null)
	{
        // Reports success before calling logout, without waiting for or checking its outcome.
        if (callback != null)
            callback(true);
		Prime31.TwitterCombo.logout();
	}

    void CompleteModalRequest(bool success)
    {
        // Closes whatever dialog is open, including the wait dialog from StartModalRequest.
        if (DialogManager.isOpen)
            DialogManager.Dismiss();
        if (activeCallback != null)
        {
            // The field is cleared before invoking because when Post logged in first, the callback
            // is afterLogin, which stores a new callback through StartModalRequest; clearing
            // afterwards would erase it. This order also keeps a second event from firing the same
            // callback twice.
            var callback = activeCallback;
            activeCallback = null;
            callback(success);
        }
    }

    void StartModalRequest(Action<bool> callback)
    {
        // Only one request is tracked; a second call before completion replaces the earlier
        // callback, which then never fires.
        Dialogs.PleaseWait();
        activeCallback = callback;
    }


}
