/*
 * One control point of the track: it links to its neighbours, owns the samples of its segments and
 * picks which surface object describes its cross-section by surfaceType. Track uses next,
 * previous, segmentPoints and Surface to interpolate across control point boundaries. IsFirstPoint
 * and IsLastPoint compare against the track's control point array, finding the track in the scene
 * if Awake left it unset. GetNormalAtRotation turns a fraction of a turn around the surface into a
 * world-space normal.
 */
using UnityEngine;
using MagicTree;

[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
[ExecuteInEditMode]
public class TrackControlPoint : MonoBehaviour
{
    Mesh mesh;
    MeshFilter meshFilter;
    public Transform cachedTransform;
	
	public Track track;
	
	public int index;
    public TrackControlPoint next;
    public TrackControlPoint previous;

    public SurfaceType surfaceType;
    public SolidArc surface;
    public SolidArc solidSurface;
    public SurfaceTunnel tunnelSurface;
    public SurfaceTransition surfaceTransition; // for transitioning from flat to surface type

    /// <summary>
    /// Flat or any unlisted type yields null, so callers of Surface need one of the other types;
    /// the setter ignores assignments.
    /// </summary>
    public TrackSurface Surface
    {
        get
        {
            switch (surfaceType)
            {
                case SurfaceType.Solid:
                    return solidSurface;
                case SurfaceType.Tunnel:
                    return tunnelSurface;
                case SurfaceType.Flat:
                    return null;
                case SurfaceType.Transition:
                    return surfaceTransition;
                default:
                    return null;
            }
        }
        set { }
    }

    public float inTangent = 75f;
    public float outTangent = 75f;

    /// <summary>
    /// Starts empty; FirstPoint and LastPoint need at least one sample.
    /// </summary>
    public TrackPointInfo[] segmentPoints = new TrackPointInfo[0];
    public TrackPointInfo FirstPoint { get { return segmentPoints[0]; } }
    public TrackPointInfo LastPoint { get { return segmentPoints[segmentPoints.Length - 1]; } }

    public Vector3 Position { get; private set; }

    //Additional cached information needed for drawing the track
    public Vector3 Forward { get; private set; }

    public Vector3 InVector { get; private set; }

    public Vector3 OutVector { get; private set; }

    void Awake()
    {
        cachedTransform = transform;
        // Null if this runs before Track registers itself; the properties below then search the
        // scene.
        track = Track.Instance;
    }

    public bool IsFirstPoint
    {
        get
        {
            if (track == null)
            {
                // Scene search as a fallback, which also works in edit mode where Awake may not
                // have set track.
                track = GameObject.FindObjectOfType<Track>();
                if(track == null)
                {
                    Debug.LogError("NUYLL TRACK!");
                    return false;
                }
            }
            return this == track.controlPoints[0];
        }
    }

    public bool IsLastPoint
    {
        get
        {
            if (track == null)
            {
                track = GameObject.FindObjectOfType<Track>();
                if (track == null)
                {
                    Debug.LogError("NUYLL TRACK!");
                    return false;
                }
            }
            return this == track.controlPoints[track.controlPoints.Length - 1];
        }
    }

    /// <summary>
    /// t is curve time, r a fraction of a full turn. r is wrapped into 0..1, so 1.25 becomes 0.25,
    /// giving 90 degrees and local normal (1, 0); r 0 gives (0, 1), the surface up. The 2D normal
    /// is set in the frame built from the curve direction and surface up, then taken from local
    /// space to world.
    /// </summary>
    public Vector3 GetNormalAtRotation(float t, float r)
    {
        while (r < 0) { r += 1f; }
        while (r > 1) { r -= 1f; }
        // Fails for surface types whose Surface is null.
        Vector3 forward = Surface.curve.Direction(t);
        Quaternion rotation = Quaternion.LookRotation(forward, Surface.GetUpVector(t));
        float angle = r * 360 * Mathf.Deg2Rad;
        Vector2 localNormal = new Vector2(Mathf.Sin(angle), Mathf.Cos(angle));

        return transform.TransformDirection(Vector3.Normalize(rotation * (Vector3)localNormal));
    }
}
