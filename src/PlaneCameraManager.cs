/*
 * Turns the camera toward a target transform every LateUpdate, either easing with a slerp or
 * snapping straight to it. Reset points the camera back at defaultPosition and zeroes the drag
 * pivot. DragView switches the target to dragViewTransform and spins dragViewPivot around Y.
 */
using UnityEngine;

public class PlaneCameraManager : MonoBehaviour
{
    public Transform target;
	public Transform dragViewTransform;
	public Transform dragViewPivot;
    private Transform _myTransform;
    public Transform defaultPosition;
    public float damping = 6f;
    public bool smooth = true;
    public string property = string.Empty;
    public float sentitivity = 0.3F;

    /// <summary>
    /// Awake calls this with immediate set to true, which needs _myTransform to be assigned first.
    /// </summary>
    public void Reset(bool immediate = false)
    {
        target = defaultPosition;
		dragViewPivot.localRotation = Quaternion.identity;

        if (immediate)
        {
            _myTransform.LookAt(target);
        }
    }

    public void LookAt(Transform newTarget)
    {
        target = newTarget;
    }

    void Awake()
    {
        _myTransform = transform;
        Reset(immediate: true);
    }

    void Start()
    {

    }

    /// <summary>
    /// Smooth mode closes a fraction damping × deltaTime of the remaining angle each frame; at
    /// damping 6 and 60 fps, that is about 10% per frame.
    /// </summary>
    void LookAtUpdate()
    {
        if (target)
        {
            if (smooth)
            {
                Quaternion rotationTo = Quaternion.LookRotation(target.position - _myTransform.position);

                _myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotationTo, Time.deltaTime * damping);
            }
            else
            {
                // The snap path uses the minimal rotation from world forward to the direction of
                // the target.
                _myTransform.rotation =
                    Quaternion.FromToRotation(
                        Vector3.forward, 
                        (target.position - _myTransform.position).normalized);
            }
        }
    }

    public void DragView(Vector2 delta)
    {
		target = dragViewTransform;
		
		// Horizontal drag is normalised by screen width: a 540 px drag on a 1080 px screen at
		// sensitivity 0.3 adds 0.15 degrees of yaw.
		float y = Mathf.Clamp(delta.x / Screen.width  * sentitivity, -179, 179);

		dragViewPivot.eulerAngles += new Vector3(0f, y, 0f);
    }

    /// <summary>
    /// LateUpdate runs after the frame's Update calls, so the look is applied after the targets
    /// have moved.
    /// </summary>
    void LateUpdate()
    {
		LookAtUpdate();
    }
}
