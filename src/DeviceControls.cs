/*
 * Feeds ControlManager's device input to the racer each frame while input is allowed: steer
 * always, thrust only in advanced mode, and an ability trigger that also plays the HUD particles.
 */
using UnityEngine;

public class DeviceControls : PlayerControls {
    protected override void UpdateInput() {
        if(ControlManager.AllowInput) {            
            inputSteer = ControlManager.Turn;
            if(ControlManager.isAdvancedControls) {
                inputThrust = ControlManager.Thrust;
            }

            if(ControlManager.ActionPressed) {
                ActivateAbility();
                HUDController hud = HUDController.Instance;
                if(hud) {
                    hud.abilityHUD.activateParticles.Play();
                }
            }
        }
    }
}
