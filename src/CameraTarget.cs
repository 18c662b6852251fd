/*
 * Describes a point a camera can track, with its view mode, orientation rule, smoothing,
 * field-of-view range and shake strengths; on Start it reparents itself directly under the Racer
 * found above it.
 */
using UnityEngine;

public class CameraTarget : MonoBehaviour {
    public enum Orientation {
        WorldUp,
        ObjectUp
    }

    public enum Mode {
        ChaseClose = 10,
        ChaseFar = 20,
        Cockpit = 30,
        RearWing = 40,
        MainWing = 50,
        Vanity = 60,
        Track = 100
    }

    public bool overrideFOV = false;
    public bool overrideShake = false;

    [HideInInspector]
    public Transform cachedTransform;
    public Orientation orientation;
    public Mode mode;

    public Transform target;    

    public float positionSmoothing;
    public float rotationSmoothing;

    public float fovMin = 65f;
    public float fovMax = 90f;
    public float shakePositionPower = 0.03f;
    public float shakeRotationPower = 0.03f;

    protected virtual void Awake() {
        cachedTransform = transform;
    }

    void Start() {
        Racer racer = transform.FindComponentInParents<Racer>();
        if(racer) {
            // Setting parent keeps the world position, so the target stays where it is but now
            // moves with the racer.
            transform.parent = racer.transform;
        }
    }
}
