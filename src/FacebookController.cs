/*
 * Wraps Prime31's FacebookCombo for login, logout, publish permissions and feed posts behind a
 * static Instance. Each user-facing request calls StartModalRequest, which shows a wait dialog and
 * stores a single activeCallback. The FacebookManager event that answers first goes through
 * CompleteModalRequest, which dismisses the dialog, clears that callback and then invokes it.
 * PostMessage chains these steps: it logs in first when no session is valid, then opens the feed
 * dialog. The static onConnection delegate tells listeners when login succeeds or logout happens.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using Random = UnityEngine.Random;


public class FacebookController : MonoBehaviour
{
	public delegate void OnConnectionHandler(bool isConnected);
	/// <summary>
	/// Static, so listeners can subscribe without the instance; it is invoked with true after login
	/// succeeds and with false on logout.
	/// </summary>
	public static OnConnectionHandler onConnection;

	public bool isConnected {
		get { return FacebookCombo.isSessionValid(); }
	}

	private static readonly string Permission_PublishActions = "publish_actions";
	private static readonly string Permission_PublishStream = "publish_stream";

	/// <summary>
	/// True only when the session holds both publish permissions.
	/// </summary>
	public bool hasExtendedPermissions {
		get { return hasPermission(Permission_PublishActions) && hasPermission(Permission_PublishStream); }
	}

	private Action<bool> activeCallback;

	/// <summary>
	/// Compares the ToString text of each session permission, so a match needs the exact string.
	/// </summary>
	private static bool hasPermission(string permission)
	{
		foreach(var sessionPermission in FacebookCombo.getSessionPermissions())
		{
			if(sessionPermission.ToString() == permission)
				return true;
		}
		return false;
	}

	/// <summary>
	/// The first read of canUsePostComposer stores false here, and every later read returns that
	/// stored value, so PostMessage's ok handler always takes the stream.publish dialog path.
	/// </summary>
	bool? _canUsePostComposer = null;
	/// <summary>
	/// Returns true if the post composer will appear
	/// </summary>
	bool canUsePostComposer
	{ get {
		if(_canUsePostComposer.HasValue)
		{
			Debug.Log("Checking if can use tweet composer: "+(_canUsePostComposer.Value ? "yes" : " no"));
			return _canUsePostComposer.Value;
		}
		_canUsePostComposer = false;
		Debug.Log("Can use facebook post composer: "+_canUsePostComposer.Value);
		return _canUsePostComposer.Value;
	}
	}

	private void Init()
	{
		Debug.Log("Initialising Facebook");
		FacebookCombo.init();
		Debug.Log ("Facebook Initialise Complete");
	}

	public static FacebookController Instance
	{
		get;
		private set;
	}

	/// <summary>
	/// A second instance returns without claiming Instance or binding events, so it never handles
	/// plugin events, and its OnDestroy leaves the first instance untouched.
	/// </summary>
	void Awake()
	{
		if(Instance != null) return;

		Instance = this;
		BindEvents();
		
		Init();
	}
	
	void OnDestroy()
	{
		if(Instance != this) return;

		UnbindEvents();
		Instance = null;
	}

	private void UnbindEvents()
	{
		FacebookManager.sessionOpenedEvent -= FacebookManager_sessionOpenedEvent;
		FacebookManager.graphRequestCompletedEvent -= FacebookManager_graphRequestCompletedEvent;
		FacebookManager.graphRequestFailedEvent -= FacebookManager_graphRequestFailedEvent;
		FacebookManager.facebookComposerCompletedEvent -= FacebookManager_facebookComposerCompletedEvent;
		FacebookManager.shareDialogFailedEvent -= FacebookManager_shareDialogFailedEvent;
		FacebookManager.shareDialogSucceededEvent -= FacebookManager_shareDialogSucceededEvent;
		FacebookManager.dialogCompletedWithUrlEvent -= FacebookManager_dialogCompletedWithUrlEvent;
		FacebookManager.dialogFailedEvent -= FacebookManager_dialogFailedEvent;
		FacebookManager.loginFailedEvent -= FacebookManager_loginFailedEvent;
		FacebookManager.preLoginSucceededEvent -= FacebookManager_preLoginSucceededEvent;
		FacebookManager.reauthorizationFailedEvent -= FacebookManager_reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent -= FacebookManager_reauthorizationSucceededEvent;
	}

	private void BindEvents()
	{
		FacebookManager.sessionOpenedEvent += FacebookManager_sessionOpenedEvent;
		FacebookManager.graphRequestCompletedEvent += FacebookManager_graphRequestCompletedEvent;
		FacebookManager.graphRequestFailedEvent += FacebookManager_graphRequestFailedEvent;
		FacebookManager.facebookComposerCompletedEvent += FacebookManager_facebookComposerCompletedEvent;
		FacebookManager.shareDialogFailedEvent += FacebookManager_shareDialogFailedEvent;
		FacebookManager.shareDialogSucceededEvent += FacebookManager_shareDialogSucceededEvent;
		FacebookManager.dialogCompletedWithUrlEvent += FacebookManager_dialogCompletedWithUrlEvent;
		FacebookManager.dialogFailedEvent += FacebookManager_dialogFailedEvent;
		FacebookManager.loginFailedEvent += FacebookManager_loginFailedEvent;
		FacebookManager.preLoginSucceededEvent += FacebookManager_preLoginSucceededEvent;
		FacebookManager.reauthorizationFailedEvent += FacebookManager_reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent += FacebookManager_reauthorizationSucceededEvent;
	}

	private void CompleteModalRequest(bool success)
	{
		// Dismisses any open dialog, not only the wait dialog. The field is cleared before
		// invoking, so a callback that starts a new modal request keeps the callback it stores.
		if(DialogManager.isOpen) DialogManager.Dismiss();
		if(activeCallback != null)
		{
			var cb = activeCallback;
			activeCallback = null;
			cb(success);
		}
	}

	/// <summary>
	/// Overwrites any pending callback, so an earlier request that has not finished is never
	/// answered.
	/// </summary>
	private void StartModalRequest(Action<bool> callback)
	{
		Dialogs.PleaseWait();
		activeCallback = callback;
	}

	/// <summary>
	/// Skips the modal flow: listeners and the callback are told at once, and the callback always
	/// receives true.
	/// </summary>
	public void Logout(Action<bool> callback = null)
	{
		FacebookCombo.logout();
		if(onConnection != null)
			onConnection(false);
		if(callback != null)
			callback(true);
	}

	/// <summary>
	/// Without internet the callback gets false at once and no dialog opens; otherwise the result
	/// arrives through preLoginSucceededEvent or loginFailedEvent.
	/// </summary>
	public void Login(Action<bool> callback = null)
	{
		if(!Dialogs.CheckInternet()){
			if(callback != null)
				callback(false);
			return; }

		StartModalRequest(callback);
		
		FacebookCombo.login();
	}

	public void RequestExtendedPermissions(Action<bool> callback = null)
	{
		StartModalRequest(callback);
		// Both publish permissions are requested together, matching the pair that
		// hasExtendedPermissions checks.
		string[] publishPermissions = new string[] { Permission_PublishActions, Permission_PublishStream };
		// The result arrives through the reauthorization succeeded or failed event.
		FacebookCombo.reauthorizeWithPublishPermissions(publishPermissions , FacebookSessionDefaultAudience.Everyone);
	}

	public void UpdateFriends()
	{
		// Results are only logged; no modal request is started, so a pending callback is not
		// touched.
		Facebook.instance.getFriends( (error, result) => {
			Debug.Log ("Error: "+error);
			if(string.IsNullOrEmpty(error)){
				Debug.Log ("Found "+result.data.Count+" friends");
			}
		});
	}

	/// <summary>
	/// The localised format receives the track name, the event type and the result, in that order;
	/// the post outcome is only logged.
	/// </summary>
	public void KingPost(AbstractEvent e, string result)
	{
		Instance.PostMessage(ServiceManager.Localise(LanguageKeys.TailDrift), string.Format(ServiceManager.Localise(LanguageKeys.FacebookKing), 
					ServiceManager.Localise(e.track.name),
		                    ServiceManager.Localise(LanguageKeys.Get(e.EventType)),
		                    result),
		                (bool ok) => {
						Debug.Log ("Post "+(ok ? "ok" : "failed"));
					}
		);
	}

	/// <summary>
	/// Same shape as KingPost, but the format arguments are the result, the track name and the
	/// event type.
	/// </summary>
	public void PostRacePost(AbstractEvent e, string result)
	{
		Instance.PostMessage(ServiceManager.Localise(LanguageKeys.TailDrift), 
		                     string.Format(ServiceManager.Localise(LanguageKeys.FacebookPostRace), result, 
		              ServiceManager.Localise(e.track.name), 
		              ServiceManager.Localise(LanguageKeys.Get(e.EventType))), 
		              (bool ok) => {
						Debug.Log ("Post " + (ok ? "ok" : "failed"));
					}
		);
	}

	public void PostMessage(string title, string message, Action<bool> callback = null)
	{
		if(!Dialogs.CheckInternet()) {
			if(callback != null)
				callback(false);
			return; }
	
		
		// Invoked directly or handed to Login as the modal callback. After a login,
		// CompleteModalRequest has already cleared activeCallback and dismissed the wait dialog.
		// StartModalRequest here can then store the caller's callback and show a fresh wait dialog
		// for the post.
		Action<bool> ok = (bool result) => {
			if(result) {
				Debug.Log ("Posting to facebook: " + message);
				StartModalRequest(callback);

				if(canUsePostComposer){
				}
				else{
					// Feed dialog parameters: the app link from settings, the title as name and
					// the message as caption; the outcome comes back through the dialog events.
					Dictionary<string, string> dicData = new Dictionary<string, string>();
					dicData.Add("link", ServiceManager.Settings.appUrl);
					dicData.Add("name", title);
					dicData.Add("caption", message);
					FacebookCombo.showDialog( "stream.publish", dicData );
				}
			} else
			{
				if(callback != null){
					callback(false);
				}
			}};
			
		
		
		// With a valid session the post starts now; otherwise login runs first and its result is
		// passed to ok.
		if(canUsePostComposer || isConnected)
		{
			Debug.Log ("Doing facebook post");
			ok(true);
		}
		else
		{
			Debug.Log ("Starting login before FB post");
			Login(ok);
		}

	}

	/// <summary>
	/// Settles the pending request before notifying onConnection listeners.
	/// </summary>
	void FacebookManager_preLoginSucceededEvent ()
	{
		CompleteModalRequest(true);
		Debug.Log ("Facebook Login Succeed");

		if(onConnection != null)
			onConnection(true);
	}

	void FacebookManager_loginFailedEvent (P31Error error)
	{
		CompleteModalRequest(false);
		Debug.LogError("Facebook Login Failed: "+error.message);
	}
	
	void FacebookManager_shareDialogSucceededEvent (Dictionary<string, object> data)
	{
		CompleteModalRequest(true);
		Debug.Log ("Facebook Share Dialog Success");
		foreach( var kv in data )
			Debug.Log( string.Format( "{0}: {1}", kv.Key, kv.Value ) );
	}
	
	void FacebookManager_shareDialogFailedEvent (P31Error error)
	{
		CompleteModalRequest(false);
		Debug.Log ("Facebook Dialog Failed "+error.message);
	}

	void FacebookManager_facebookComposerCompletedEvent (bool result)
	{
		CompleteModalRequest(result);
		Debug.Log ("Facebook Composer Complete - "+result);
	}
	
	void FacebookManager_graphRequestFailedEvent (P31Error error)
	{
		CompleteModalRequest(false);
		Debug.Log ("Facebook Graph Request Failed "+error.message);
	}
	
	/// <summary>
	/// Like the other handlers, this completes whatever modal request is pending, whichever request
	/// produced the event.
	/// </summary>
	void FacebookManager_graphRequestCompletedEvent (object data)
	{
		CompleteModalRequest(true);
		Debug.Log( "Facebook Graph Request Completed " + (data == null ? "NULL" : data.ToString()) );
	}

	void FacebookManager_reauthorizationSucceededEvent ()
	{
		CompleteModalRequest(true);
		Debug.Log ("Facebook Reauthorisationg Complete");
	}

	void FacebookManager_reauthorizationFailedEvent (P31Error error)
	{
		CompleteModalRequest(false);
		Debug.Log ("Facebook Reauthorisationg Failed "+error.message);
	}

	/// <summary>
	/// Only logs; a successful login is signalled by preLoginSucceededEvent instead.
	/// </summary>
	void FacebookManager_sessionOpenedEvent ()
	{
		Debug.Log ("Facebook Session Opened");
	}

	void FacebookManager_dialogFailedEvent (P31Error error)
	{
		CompleteModalRequest(false);
		Debug.Log ("Facebook Dialog Failed "+error.message);
	}

	void FacebookManager_dialogCompletedWithUrlEvent (string result)
	{
		CompleteModalRequest(true);
		Debug.Log ("Facebook Dialog Complete with URL "+result);
	}
}
