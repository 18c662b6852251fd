/*
 * PlayMaker action that resets a control group to its default control on state entry, then
 * finishes.
 */
using HutongGames.PlayMaker;

[ActionCategory("Tail Drift")]
public class ControlGroupResetDefaultAction : FsmStateAction
{
    public ControlGroup group;

    public override void OnEnter()
    {
        group.SetDefaultControl();
        Finish();
    }
}
