/*
 * Runs a full-screen overlay quad that uses the track's overlay texture. It is shown from the
 * countdown until the race finishes, can flash a colour gradient over a duration, and is rescaled
 * to the UI camera's view on every race state change.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// With this attribute Awake also runs in the editor, so the material and renderer setup happen
/// outside play mode too.
/// </summary>
[ExecuteInEditMode]
public class OverlayController : MonoBehaviour {
    public static OverlayController Instance { get; private set; }

    public Camera uiCamera;

    public Material material;

    private void Awake() {
        Instance = this;

        RaceController.OnRaceStateChanged += OnRaceStateChanged;

        Track track = FindObjectOfType<Track>();
        if (track) {
            // Only set when a Track exists in the scene; otherwise the material keeps its current
            // texture.
            material.mainTexture = track.overlayTexture;
        }

        renderer.sharedMaterial = material;
        renderer.enabled = false;
        // Starting fully transparent means the overlay shows nothing until Flash colours it.
        material.color = Color.clear;
    }

    private void OnDestroy() {
        RaceController.OnRaceStateChanged -= OnRaceStateChanged;
    }

    private void OnRaceStateChanged(RaceController raceController, RaceControllerState currentState) {
        if (currentState == RaceControllerState.Countdown) {
            renderer.enabled = true;
            renderer.lightProbeAnchor = raceController.Player.transform;
        }

        if (currentState == RaceControllerState.Finished) {
            renderer.enabled = false;
        }

        // Resizing runs on every state change, not only the two handled above.
        Resize();
    }

    public void Flash(Gradient gradient, float duration) {
        // A new flash cancels any flash still running.
        StopAllCoroutines();

        StartCoroutine(AnimateColor(gradient, duration));
    }

    private IEnumerator AnimateColor(Gradient gradient, float duration) {
        float startTime = Time.time;
        float endTime = startTime + duration;
        while (Time.time < endTime) {
            // The gradient is sampled by elapsed fraction, from 0 at the start toward 1 at the
            // end. The material returns to clear afterwards.
            material.color = gradient.Evaluate((Time.time - startTime) / duration);
            yield return null;
        }

        material.color = Color.clear;
    }

    private void Resize() {
        float z = transform.position.z;
        Vector3 topRight = uiCamera.ViewportToWorldPoint(new Vector3(1, 1, z));
        Vector3 bottomLeft = uiCamera.ViewportToWorldPoint(new Vector3(0, 0, z));

        float sceneWidth = Mathf.Abs(topRight.x - bottomLeft.x);
        float sceneHeight = Mathf.Abs(topRight.y - bottomLeft.y);

        // Scaled 2% past the view so the edges are covered. A 10-unit-wide view gives a width of
        // 10.2.
        transform.localScale = new Vector3(sceneWidth * 1.02f, sceneHeight * 1.02f, 1);
    }
}
