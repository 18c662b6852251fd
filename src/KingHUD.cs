/*
 * Shows the best score to beat for the active league and event, either the player's own when they
 * hold the top spot or a friend's. It refreshes each time it is shown and hides itself when
 * neither score exists.
 */
using UnityEngine;

public class KingHUD : BaseHUD
{
    public SocialAvatar avatar;
    public ControlLabel playerName;
    public ControlLabel value;

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

    public override void Show() 
    {
        base.Show();
        Refresh();
    }

    private void Refresh()
    {
        League league = PlayState.current.activeLeague;
        AbstractEvent activeEvent = PlayState.current.activeEvent;

        // With no active league or event it returns without touching the labels, so the panel
        // stays shown with whatever it last held.
        if(league == null || activeEvent == null)
        {
            return;
        }

        bool isKing = LeaderboardController.Instance.isKing(league, activeEvent);
        bool friendHasHighscore = ProfileManager.hasFriendEventHighscore(league, activeEvent);

        if(isKing)
        {
            string player_id = GameSocialController.Instance.PlayerId;
            float highScore = ProfileManager.GetEventHighscore(league, activeEvent);
            value.text = activeEvent.FormatScore(highScore);
            playerName.text = ServiceManager.Localise(LanguageKeys.YourBest, null);
            avatar.SetPlayerId(player_id);
            return;
        }
        else if(friendHasHighscore)
        {
            string player_id = ProfileManager.GetFriendEventHighscoreId(league, activeEvent);
            float highScore = ProfileManager.GetFriendEventHighscoreValue(league, activeEvent);
            string localName = ProfileManager.GetFriendEventHighscoreName(league, activeEvent);
            
            PlayerData data = GameSocialController.Instance.GetPlayerData(player_id);
            string displayName = string.Empty;
            // The avatar is set before the lookup result is checked and is cleared again when no
            // social data exists for that id.
            avatar.SetPlayerId(player_id);
            if(data != null)
            {
                displayName = data.alias; 
            }
            else
            {
                // The name falls back from the social alias to the locally stored name and then to
                // the generic Friend text.
                displayName = string.IsNullOrEmpty(localName) ? LanguageKeys.Friend : localName;
                avatar.Clear();
            }
            playerName.text = displayName;
            value.text = activeEvent.FormatScore(highScore);
            return;
        }
        else
        {
            Hide();
            return;
        }
    }
}
