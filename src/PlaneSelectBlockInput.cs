/*
 * PlayMaker action that blocks input while its state is active. Entry calls
 * ControlManager.BlockInput and sets blockInput on a PlaneSelectController if one exists, and
 * OnExit undoes both.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Tail Drift")]
public class PlaneSelectBlockInput : FsmStateAction
{
    public override void OnEnter()
    {
        PlaneSelectController planeSelectController = GameObject.FindObjectOfType<PlaneSelectController>();
        ControlManager.BlockInput();
        if (planeSelectController != null)
        {
            planeSelectController.blockInput = true;
        }
        Finish();
    }

    public override void OnExit()
    {
        ControlManager.ReleaseInput();
        PlaneSelectController planeSelectController = GameObject.FindObjectOfType<PlaneSelectController>();
        if (planeSelectController != null)
        {
            planeSelectController.blockInput = false;
        }
    }
}
