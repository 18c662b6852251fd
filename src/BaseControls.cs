/*
 * Supplies the combined steer and thrust as InputData (x steer, y thrust), adding constant
 * offsets; advanced-control mode drops the constant thrust, leaving only inputThrust.
 */
using UnityEngine;

public class BaseControls : MonoBehaviour {
    public float inputThrust;
    public float inputSteer;
    public float constSteer;
    public float constThrust;
    private bool autoThrust = true;

    public Vector2 InputData {
        get { return new Vector2(inputSteer + constSteer, inputThrust + (autoThrust ? constThrust : 0)); }
    }

    protected void OnEnable() {
        if(ControlManager.isAdvancedControls) {
            autoThrust = false;
        }
    }
}
