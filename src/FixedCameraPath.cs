/*
 * Trigger volume carrying a camera path curve; when a racer enters, the racer's fixed camera
 * target starts following this path. The tension, subdivision angle and control point properties
 * read and write the wrapped PolyCurve directly, and UpdatePath rebuilds its points from this
 * object's transform, so call it after moving the object or editing the curve.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(SphereCollider))]
public class FixedCameraPath : MonoBehaviour {

    [SerializeField] public PolyCurve curve;
    private SphereCollider sphereCollider;
    [SerializeField] public float smoothing = .5f;
    [SerializeField] public float speed = 1f;

    /// <summary>
    /// Setting these changes the curve only; UpdatePath must run for points to reflect it.
    /// </summary>
    public float tension
    {
        get { return curve.tension; }
        set { curve.tension = value; }
    }

    public float subdivisionAngle
    {
        get { return curve.subdivisionAngle; }
        set { curve.subdivisionAngle = value; }
    }

    public List<Vector3> controlPoints
    {
        get { return curve.controlPoints; }
        set { curve.controlPoints = value; }
    }

    void Awake()
    {
        sphereCollider = GetComponent<SphereCollider>();
        // Forced to a trigger so racers pass through and only the enter event is used.
        sphereCollider.isTrigger = true;
    }

    public void UpdatePath()
    {
        curve.UpdatePoints(transform);
    }

    void OnTriggerEnter(Collider other)
    {
        Racer racer = other.FindComponentInParents<Racer>();

        if (racer != null)
        {
            // Assumes every racer has a fixedCameraTarget.
            racer.fixedCameraTarget.Follow(this);
        }
    }
}
