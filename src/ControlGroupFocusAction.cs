/*
 * PlayMaker state action that focuses one control group on entering its state and finishes in the
 * same frame.
 */
using HutongGames.PlayMaker;

[ActionCategory("Tail Drift")]
public class ControlGroupFocusAction : FsmStateAction
{
    public ControlGroup group;
    public bool discardPreviousFocus;
    public bool setDefaultControl;

    public override void OnEnter()
    {
        // Discard is skipped when the target group already holds focus, so the group being focused
        // is never discarded.
        if (discardPreviousFocus && ControlGroup.focused != null && ControlGroup.focused != group)
        {
            ControlGroup.focused.Discard();
        }
        group.Focus();

        if (setDefaultControl)
        {
            group.SetDefaultControl();
        }
        Finish();
    }
}
