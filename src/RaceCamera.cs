using UnityEngine;

/// <summary>
/// The race scene's camera. It follows the player's camera target of the mode chosen in the
/// options, moves to another when the mode changes, and after the race follows the fixed camera
/// target a post-race path gives the player. It moves in LateUpdate, after the targets.
/// </summary>
public class RaceCamera : MonoBehaviour {
    private Racer player;
    private CameraTarget current;

    void Awake() {
        RaceController.OnPlayerSpawned += OnPlayerSpawned;
        OptionsManager.OnCameraModeChanged += OnCameraModeChanged;
        FixedCameraTarget.OnFixedCameraChanged += OnFixedCameraChanged;
    }

    void OnDestroy() {
        RaceController.OnPlayerSpawned -= OnPlayerSpawned;
        OptionsManager.OnCameraModeChanged -= OnCameraModeChanged;
        FixedCameraTarget.OnFixedCameraChanged -= OnFixedCameraChanged;
    }

    private void OnPlayerSpawned(Racer racer) {
        player = racer;
        OnCameraModeChanged(OptionsManager.GetCameraMode());
    }

    /// <summary>
    /// A mode the player's plane holds no target for leaves the camera on its current target.
    /// </summary>
    private void OnCameraModeChanged(CameraTarget.Mode mode) {
        foreach (CameraTarget target in player.GetComponentsInChildren<CameraTarget>()) {
            if (target.mode == mode) {
                current = target;
            }
        }
    }

    private void OnFixedCameraChanged(Racer racer, FixedCameraTarget target) {
        if (racer == player) {
            current = target;
        }
    }

    /// <summary>
    /// The camera looks at the target's target when it has one, else along the target's forward,
    /// with the world's up or the target's.
    /// </summary>
    void LateUpdate() {
        if (current == null) {
            return;
        }

        Transform t = current.cachedTransform;
        Vector3 forward = current.target != null ? current.target.position - t.position : t.forward;
        Vector3 up = current.orientation == CameraTarget.Orientation.WorldUp ? Vector3.up : t.up;
        transform.position = Vector3.Lerp(transform.position, t.position, Step(current.positionSmoothing));
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(forward, up), Step(current.rotationSmoothing));
    }

    // The share of the gap closed this frame: smoothing is about the seconds the camera takes to
    // catch up, and 0 snaps.
    private static float Step(float smoothing) {
        return smoothing > 0f ? Time.deltaTime / smoothing : 1f;
    }
}
