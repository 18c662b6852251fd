/*
 * Wraps Google Play Games sign-in, player details and avatar images. After Enable subscribes to
 * GPGManager, every score load adds unseen players to playerCache and starts an avatar download
 * for each. Avatars are stored as the player id plus ".png" under persistentDataPath and tracked
 * in _avatarCache, and onPlayerDataLoaded is raised when an attempt finishes. A successful sign-in
 * downloads the local player's avatar and then starts LeaderboardController.Instance.SyncAll,
 * whose score loads feed this cache too.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using System.IO;
using System.Collections.Generic;


public class SocialServiceGooglePlay : IGameSocialService {

	#region Event properties

	public event System.Action onAuthenticationSuccess;
	public event System.Action<string> onAuthenticationFail;
	public event System.Action onPlayerDataLoaded;

	#endregion

	public bool isAuthenticated {
		get; private set;
	}

	public void Sync () {
	}
	
	/// <summary>
	/// The local player is built straight from Play Games data; any other player is known only
	/// after appearing in a score load, and null is returned otherwise. avatarLocation is null when
	/// no file is known and empty while a download is pending.
	/// </summary>
	public PlayerData getPlayerInfo (string playerId) {
		
		GPGPlayerInfo localPlayer = PlayGameServices.getLocalPlayerInfo();
		
		if (localPlayer != null && playerId == localPlayer.playerId) {
			PlayerData returnValue = new PlayerData();
			returnValue.alias = localPlayer.name;
			returnValue.displayName = localPlayer.name;
			returnValue.playerId = playerId;
			returnValue.avatarLocation = GetAvatar(playerId);
			return returnValue;
		}

		if (!playerCache.ContainsKey(playerId)) {
			return null;
		}

		GPGPlayerInfo player = playerCache[playerId];


		PlayerData retPlayer = new PlayerData();
		retPlayer.alias = player.name;
		retPlayer.displayName = player.name;
		retPlayer.playerId = playerId;
		retPlayer.avatarLocation = GetAvatar(playerId);
		return retPlayer;
	}

	// cache for player data
	// map of player ID to player info
	private Dictionary<string, GPGPlayerInfo> playerCache = new Dictionary<string, GPGPlayerInfo>();
	
	// cache for profile pictures
	// map of player Id to local file path
	private Dictionary<string, string> _avatarCache = new Dictionary<string, string>();

	/// <summary>
	/// On a miss the disk is checked, and only an existing file is cached, so a later download is
	/// still noticed. A pending download's empty-string marker is returned as is.
	/// </summary>
	private string GetAvatar(string playerId) {
		if (!_avatarCache.ContainsKey(playerId)) {
			string avatarLoc = LocalAvatarLocation(playerId);
			if (File.Exists(avatarLoc))
				_avatarCache[playerId] = avatarLoc;

			return _avatarCache.ContainsKey(playerId) ? _avatarCache[playerId] : null;
		}

		return _avatarCache[playerId];
	}

	public void Enable () {
		GPGManager.authenticationFailedEvent += GPGManager_authenticationFailedEvent;
		GPGManager.authenticationSucceededEvent += GPGManager_authenticationSucceededEvent;
		GPGManager.userSignedOutEvent += GPGManager_userSignedOutEvent;
		GPGManager.loadScoresSucceededEvent += GPGManager_loadScoresSucceededEvent;
		GPGManager.profileImageLoadedAtPathEvent += GPGManager_profileImageLoadedAtPathEvent;
	}

	public void Disable () {
		GPGManager.authenticationFailedEvent -= GPGManager_authenticationFailedEvent;
		GPGManager.authenticationSucceededEvent -= GPGManager_authenticationSucceededEvent;
		GPGManager.userSignedOutEvent -= GPGManager_userSignedOutEvent;
		GPGManager.loadScoresSucceededEvent -= GPGManager_loadScoresSucceededEvent;
		GPGManager.profileImageLoadedAtPathEvent -= GPGManager_profileImageLoadedAtPathEvent;
	}

	/// <summary>
	/// Matches a saved image back to a player: the file name up to its first dot, with dashes
	/// turned into slashes, is searched for in each cached player's avatar URL or URI. Only the
	/// first match is copied to that player's avatar path. Any exception, including one from
	/// File.Copy when the destination already exists, is logged as a parse failure.
	/// </summary>
	void GPGManager_profileImageLoadedAtPathEvent (string path)
	{
		try {
			string[] pieces = path.Split('/');

			string fileName = pieces[pieces.Length - 1];
			string uri = (fileName.Split('.')[0]).Replace('-','/');

			// Find the player that owns this image URI
			foreach (KeyValuePair<string,GPGPlayerInfo> pair in playerCache) {
				string avatarUrl = pair.Value.avatarUrl ?? string.Empty;
				string avatarUri = pair.Value.avatarUri ?? string.Empty;
				if (avatarUrl.Contains(uri) || avatarUri.Contains(uri)) {
					string avatarDest = LocalAvatarLocation(pair.Value.playerId);
					File.Copy(path,avatarDest);
					_avatarCache[pair.Key] = avatarDest;
					ProfileDownloadComplete();
					return;
				}
			}
			Debug.LogWarning("Could not find user that owns " + path);
		}
		catch (System.Exception e) {
			Debug.LogWarning("Failed to parse avatar path " + path);
		}
	}
		
	void GPGManager_loadScoresSucceededEvent (List<GPGScore> scores)
	{
		// Used to populate cache with new players, as they are discovered
		foreach (GPGScore score in scores) {
			// Players already cached keep the name and URLs from their first score; later scores
			// do not refresh them.
			if (!playerCache.ContainsKey(score.playerId)) {
				GPGPlayerInfo player = new GPGPlayerInfo();
				player.avatarUrl = score.avatarUrl;
				player.avatarUrlHiRes = score.avatarUrlHiRes;
				player.playerId = score.playerId;
				player.name = score.displayName;
				playerCache[score.playerId] = player;
				// This class is not a MonoBehaviour, so the coroutine runs on
				// ServiceManager.Instance.
				ServiceManager.Instance.StartCoroutine(DownloadProfileImage(player));
			}
		}
	}

	private void ProfileDownloadComplete() {
		if (onPlayerDataLoaded != null)
			onPlayerDataLoaded();
	}

	void GPGManager_userSignedOutEvent ()
	{
		isAuthenticated = false;
	}

	void GPGManager_authenticationSucceededEvent (string userId)
	{
		isAuthenticated = true;
		if (onAuthenticationSuccess != null) onAuthenticationSuccess();

		GPGPlayerInfo player = PlayGameServices.getLocalPlayerInfo();
		if (player != null) {
			ServiceManager.Instance.StartCoroutine(DownloadProfileImage(player));
		}

		// Needs LeaderboardController.Instance to exist at sign-in time.
		LeaderboardController.Instance.SyncAll();
	}

	private string LocalAvatarLocation(string playerId) {
		string fileLoc = string.Format("{0}.png", playerId);
		string dataPath = Application.persistentDataPath;
		return dataPath + "/" + fileLoc;
	}

	/// <summary>
	/// Every path ends by raising onPlayerDataLoaded except the non-http one, which finishes in the
	/// profile image handler. A cached entry, including a pending marker, returns early.
	/// </summary>
	IEnumerator DownloadProfileImage(GPGPlayerInfo player) {
		if (_avatarCache.ContainsKey(player.playerId)) {
			ProfileDownloadComplete();
			yield break;
		}

		string fileLoc = LocalAvatarLocation(player.playerId);
		string url = player.avatarUrl;

		if (File.Exists(fileLoc)) {
			_avatarCache[player.playerId] = fileLoc;
			this.ProfileDownloadComplete();
			yield break;
		}

		// A player with no avatar URL has nothing to download.
		if (string.IsNullOrEmpty(url)) {
			ProfileDownloadComplete();
			yield break;
		}

		// Save an empty string in the cache to indicate that we are currently querying for
		// this images, prevents multiple requests from spawning
		_avatarCache[player.playerId] = string.Empty;

		if (url.StartsWith("http")) {
			WWW www = new WWW(url);
			yield return www;

			// A failed request or file write removes the marker so a later call can retry; the
			// write uses bytesDownloaded as its length.
			if (string.IsNullOrEmpty(www.error)) {
				try {
					using (FileStream fileStream = File.Create(fileLoc)) {
						fileStream.Write(www.bytes, 0, www.bytesDownloaded);
					}
					_avatarCache[player.playerId] = fileLoc;
				}
				catch (System.Exception ex) {
					_avatarCache.Remove(player.playerId);
					Debug.LogWarning("Failed to write avatar for " + player.playerId + " ex: " + ex);
				}
			}
			else {
				_avatarCache.Remove(player.playerId);
			}
			ProfileDownloadComplete();
		}
		else {
			// The empty marker stays until the image arrives through
			// GPGManager_profileImageLoadedAtPathEvent, which replaces it with the copied file's
			// path.
			PlayGameServices.loadProfileImageForUri(url);
		}
	}

	void GPGManager_authenticationFailedEvent (string error)
	{
		Debug.Log("WELLWELLWELL5");
		isAuthenticated = false;
		if (onAuthenticationFail != null)
			onAuthenticationFail(error);
		Debug.Log("WELLWELLWELL6");
	}

	public void Authenticate () {
		Debug.Log("AUTHENTICATION BEGAN: WELLWELLWELL1");
		PlayGameServices.authenticate();
	}

	/// <summary>
	/// Null unless signed in and Play Games returns local player info.
	/// </summary>
	public string PlayerId {
		get {
			if (isAuthenticated) {
				GPGPlayerInfo info = PlayGameServices.getLocalPlayerInfo();
				if (info != null)
					return info.playerId;
			}

			return null;
		}
	}

	public void unlockAchievement(Achievement achievement) {
		PlayGameServices.unlockAchievement(achievement.achievementId,true);
	}

	public void showAchievements() {
		PlayGameServices.showAchievements();
	}
}
