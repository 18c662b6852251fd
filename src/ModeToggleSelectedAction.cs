/*
 * PlayMaker action that sets a UIModeToggle's selected state to the configured value on state
 * entry, then finishes.
 */
using HutongGames.PlayMaker;

[ActionCategory("Tail Drift")]
public class ModeToggleSelectedAction : FsmStateAction
{
    public UIModeToggle toggle;
    public bool selected;

    public override void OnEnter()
    {
        toggle.setSelected(selected);
        Finish();
    }
}
