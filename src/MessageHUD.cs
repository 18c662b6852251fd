/*
 * Shows or hides the message area through its TweenToggle and holds the upper and lower message
 * slots.
 */
using UnityEngine;

public class MessageHUD : BaseHUD {
    public MessageController upperMessage;
    public MessageController lowerMessage;

    private TweenToggle toggle;

    public override void Show() {
        toggle = GetComponent<TweenToggle>();
        if (null == toggle)
            Debug.LogError("Null Toggle");
        toggle.Show(false);
    }

    public override void Hide() {
        toggle = GetComponent<TweenToggle>();
        if (null == toggle)
            Debug.LogError("Null Toggle");
        toggle.Hide(false);
    }

    private void OnRaceEnd(RaceController raceController) {
        Hide();
    }
}
