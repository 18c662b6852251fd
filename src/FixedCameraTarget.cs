/*
 * Camera target that travels along a FixedCameraPath's curve at its racer's speed while always
 * looking at that racer. SetRacer must come before Follow, because the follow loop reads the racer
 * every frame; each Follow restarts the loop on the new path and raises the static change event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FixedCameraTarget : CameraTarget {
    public delegate void OnFixedCameraChangedHandler(Racer racer, FixedCameraTarget target);
    public static event OnFixedCameraChangedHandler OnFixedCameraChanged;

    private Racer racer;

    public FixedCameraPath path {
        get; private set;
    }

    protected override void Awake() {
        base.Awake();
        mode = Mode.Track;
    }

    public void SetRacer(Racer racer) {
        this.racer = racer;
        gameObject.name = "Camera Target - " + racer.gameObject.name;
    }

    public void Follow(FixedCameraPath path) {
        StopAllCoroutines();
        this.path = path;
        path.gameObject.SetActive(true);
        gameObject.SetActive(true);
        // Activation comes first because a coroutine cannot start on an inactive object.
        transform.parent = path.transform;
        StartCoroutine(StartFollow());
    }

    public IEnumerator StartFollow() {
        float distance = 0f;
        float targetDistance = 0f;
        float velocity = 0f;

        // Starts at the first control point, an offset from the path's position, facing the racer.
        cachedTransform.position = path.controlPoints[0] + path.transform.position;
        cachedTransform.LookAt(racer.cachedTransform.position);        

        if(OnFixedCameraChanged != null) {
            OnFixedCameraChanged(racer, this);
        }

        while(true) {
            // targetDistance tracks how far the racer has gone, e.g. speed 50 over a 0.02 s frame
            // adds 1; SmoothDamp with path.smoothing lets the camera lag behind it.
            float targetDelta = racer.CurrentSpeed * Time.smoothDeltaTime;            
            targetDistance += targetDelta;

            distance = Mathf.SmoothDamp(distance, targetDistance, ref velocity, path.smoothing);

            cachedTransform.position = path.curve.GetPointAtDistance(distance);
            cachedTransform.LookAt(racer.cachedTransform.position);
            yield return null;
        }
    }

    /// <summary>
    /// Destroy(this) removes only this component, not its GameObject.
    /// </summary>
    public void DestroySelf() {
        StopAllCoroutines();
        Destroy(this);
    }
}
