/*
 * One leaderboard row showing rank, name, value and a social avatar. Awake hides the labels and
 * creates the avatar under its container, at the container's origin and unit scale. SetData fills
 * in and reveals the labels and passes the player id to the avatar. Start applies the even or odd
 * background colour. Refresh must run again if isEvenEntry changes after Start.
 */
using UnityEngine;

public class UILeaderboardEntry : MonoBehaviour
{
	[SerializeField]
	private SocialAvatar socialAvatarPrefab;

	[SerializeField]
	private Transform socialAvatarContainer;

	[SerializeField]
	private ControlNumberLabel rankLabel;

	[SerializeField]
	private ControlLabel nameLabel;

	[SerializeField]
	private ControlNumberLabel valueLabel;

	[SerializeField]
	private UISprite background;

	[SerializeField]
	private Color backgroundColorEven;

	[SerializeField]
	private Color backgroundColorOdd;

	public SocialAvatar socialAvatar{get;private set;}

	public bool isEvenEntry;

	public void SetData(string playerId, string name, int rank, float value){
		rankLabel.enabled = true;
		nameLabel.enabled = true;
		valueLabel.enabled = true;

		nameLabel.text = name;
		rankLabel.value = rank;
		valueLabel.value = value;

		if (socialAvatar != null)
		{
			socialAvatar.SetPlayerId(playerId);
		}
		else
		{
			Debug.LogWarning("Could not set social avatar because it has not been instantiated");
		}
	}

	void Awake(){
		rankLabel.enabled = false;
		nameLabel.enabled = false;
		valueLabel.enabled = false;

		// Each row owns its own avatar instance, created once and kept across pool reuse.
		socialAvatar = Instantiate(socialAvatarPrefab) as SocialAvatar;

		var socialAvatarTransform = socialAvatar.GetComponent<Transform>();

		socialAvatarTransform.parent = socialAvatarContainer;
		socialAvatarTransform.localPosition = Vector3.zero;
		socialAvatarTransform.localScale = Vector3.one;
	}

	void Start(){
		Refresh();
	}

	public void Refresh(){
		background.color = isEvenEntry
			? backgroundColorEven
			: backgroundColorOdd;
	}
}
