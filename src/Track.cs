/*
 * Holds the track's control points, sampled points and distance cache, and answers position
 * queries: the nearest sample to a world point, and the sample or surface transform at a distance
 * along the loop. Awake registers the first track as the static Instance and builds the search
 * tree from the serialized points that FindNearestTrackPoint needs. Distance queries wrap the
 * distance onto the loop, find the bracketing samples through pointDistanceCache and interpolate
 * curve time between them, treating a drop in time as crossing into the next control point.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using MagicTree;
using Zenrodor;

public class Track : MonoBehaviour
{
    public Texture overlayTexture;
    public LayerMask trackMask;
    
    public const string CONTROL_POINT_NAME = "Control Point ";

    public TrackControlPoint[] controlPoints;
    public int Length { get { return controlPoints.Length; } } //number of control points
    public List<CheckPoint> checkPoints;

    //Runtime pointData caches
    public TrackPointTree pointTree;
    /// <summary>
    /// Samples along the whole track; each records its control point index, segment within it,
    /// curve time, distance, position, forward and up.
    /// </summary>
    [SerializeField] public TrackPointInfo[] points;

    public float spawnHeight;
    public float spawnDistance = 0f;
    public float spawnDistanceSpacing;
    [Range(0, 1)]
    public float spawnAngle = 0f;
    [Range(0.05f, .66f)]
    public float spawnAngleSpacing = .15f;
	public bool updateSpawns;
	
    /// <summary>
    /// Lookup from distance to the cache entry before it, used by GetPointIndicesNearDistance.
    /// </summary>
    [SerializeField] public PolyLine pointDistanceCache;
    [SerializeField] float[] pointDistances;

    //Spawn Points
    [HideInInspector]
    [SerializeField]
    public List<VectorTransform> spawnPoints;
	
	public Vector3 checkPointSize = new Vector3(50,50,10);
	
	[SerializeField] public List<RaceEventToggle> toggles;
    [SerializeField] public List<FixedCameraPath> postRacePaths;
    [SerializeField] public List<MotionPath> introPaths;

    /// <summary>
    /// Loop length; distances outside 0..trackLength are wrapped by whole multiples of it.
    /// </summary>
    public float trackLength;

    void Awake()
    {
        //Init Statics
        if (Instance != this)
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Debug.LogError("Multiple track instances!");
            }
        }

        // Without serialized points no tree is built and FindNearestTrackPoint can't run.
        if (points != null)
        {
            pointTree = TrackPointTree.MakeFromPoints(points);
        }
    }
    void OnDestroy()
    {
        // Only the registered track clears Instance, so destroying a duplicate leaves the first in
        // place.
        if (Instance == this)
        {
            Instance = null;
        }
    }
    public static Track Instance { get; set; }
    public static bool updatePending = true;
    /// <summary>
    /// Finds the nearest sample, then refines by projecting the search point onto the segment ahead
    /// of it or, failing that, the one behind, and interpolates every field across that segment.
    /// </summary>
    public TrackPointInfo FindNearestTrackPoint(Vector3 searchPoint)
    {
        int pointIndex = pointTree.FindNearest(searchPoint);

        TrackPointInfo leftPointInfo = points[pointIndex];
        TrackControlPoint leftControlPoint = controlPoints[leftPointInfo.index];

        // At the last segment of a control point, the next sample is the next control point's
        // first one.
        TrackPointInfo rightPointInfo = leftPointInfo.segment == leftControlPoint.segmentPoints.Length - 1 ? leftControlPoint.next.FirstPoint : leftControlPoint.segmentPoints[leftPointInfo.segment + 1];

        float lerp = MathUtility.PointAlongSegment(searchPoint, leftPointInfo.position, rightPointInfo.position);

        // A positive result is taken to mean the point lies ahead of the nearest sample, so the
        // forward segment is used; otherwise the backward one.
        if (lerp > 0)
        {
            // If left time exceeds right time, the right sample is in the next control point, so
            // time runs on toward 1 instead of back down.
            return new TrackPointInfo(
                leftPointInfo.index,
                leftPointInfo.segment,
                leftPointInfo.time > rightPointInfo.time ? Mathf.Lerp(leftPointInfo.time, 1, lerp) : Mathf.Lerp(leftPointInfo.time, rightPointInfo.time, lerp),
                Mathf.Lerp(leftPointInfo.distance, leftPointInfo.distance + Vector3.Distance(leftPointInfo.position, rightPointInfo.position), lerp),
                Vector3.Lerp(leftPointInfo.position, rightPointInfo.position, lerp),
                Vector3.Slerp(leftPointInfo.forward, rightPointInfo.forward, lerp),
                Vector3.Slerp(leftPointInfo.up, rightPointInfo.up, lerp));
        }

        // At segment 0, the sample before is the previous control point's last one.
        TrackPointInfo origin = leftPointInfo.segment == 0 ? leftControlPoint.previous.LastPoint : leftControlPoint.segmentPoints[leftPointInfo.segment - 1];
        lerp = MathUtility.PointAlongSegment(searchPoint, origin.position, leftPointInfo.position);
        return new TrackPointInfo(
            origin.index,
            origin.segment,
            origin.time > leftPointInfo.time ? Mathf.Lerp(origin.time, 1, lerp) : Mathf.Lerp(origin.time, leftPointInfo.time, lerp),
            Mathf.Lerp(origin.distance, origin.distance + Vector3.Distance(origin.position, leftPointInfo.position), lerp),
            Vector3.Lerp(origin.position, leftPointInfo.position, lerp),
            Vector3.Slerp(origin.forward, leftPointInfo.forward, lerp),
            Vector3.Slerp(origin.up, leftPointInfo.up, lerp));
    }

    /// <summary>
    /// Linear search; the last control point's next is the first, and a point not in the array
    /// gives null.
    /// </summary>
    public TrackControlPoint GetNextControlPoint(TrackControlPoint controlPoint)
    {
        for (int i = 0; i < controlPoints.Length; i++)
        {
            if (controlPoints[i] == controlPoint)
            {
                if (i != controlPoints.Length - 1)
                {
                    return controlPoints[i + 1];
                }
                else
                {
                    return controlPoints[0];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Linear search; the first control point's previous is the last, and a point not in the array
    /// gives null.
    /// </summary>
    public TrackControlPoint GetPreviousControlPoint(TrackControlPoint controlPoint)
    {
        for (int i = 0; i < controlPoints.Length; i++)
        {
            if (controlPoints[i] == controlPoint)
            {
                if (i != 0)
                {
                    return controlPoints[i - 1];
                }
                else
                {
                    return controlPoints[controlPoints.Length - 1];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the fraction between the samples before and after distance, and their indices
    /// through prev and next.
    /// </summary>
    public float GetPointIndicesNearDistance(float distance, out int prev, out int next)
    {
        // With trackLength 1000, -250 becomes 750 and 2300 becomes 300; exactly 0 or trackLength
        // stays as is.
        while (distance < 0)
        {
            distance = trackLength + distance;
        }

        while (distance > trackLength)
        {
            distance -= trackLength;
        }

        float lerp = 0;
        int leftIndex = pointDistanceCache.GetIndexBeforeDistance(distance);
        int rightIndex = leftIndex + 1;

        // Past the last cache entry, it restarts at the first segment with distance moved back one
        // loop; a distance equal to trackLength becomes 0.
        if (leftIndex == pointDistanceCache.PointCount - 1)
        {
            rightIndex = 1;
            leftIndex = 0;
            distance -= trackLength;
        }
        
        float leftDistance = pointDistanceCache.GetDistanceAtIndex(leftIndex);

        // Fraction of the way across the bracketing cache segment.
        lerp = (distance - leftDistance).PercentageOf(pointDistanceCache.GetDistanceAtIndex(rightIndex) - pointDistanceCache.GetDistanceAtIndex(leftIndex));
        
        //if the next point belongs to the first control point, set the next index to be the first index.
        if (leftIndex == points.Length - 1)
        {
            rightIndex = 0;
        }
        
        prev = leftIndex;
        next = rightIndex;
        
        return lerp;
    }

    /// <summary>
    /// Builds the transform at a distance and a rotation around the surface from the prev sample's
    /// control point surface, so that control point needs a non-null Surface.
    /// </summary>
    public VectorTransform GetTransformAtDistance(float distance, float rotation, bool surfacePoint = false)
    {
        int prev, next;
        float lerp = GetPointIndicesNearDistance(distance, out prev, out next);

        TrackPointInfo prevPoint = points[prev];
        TrackPointInfo nextPoint = points[next];

        float time = 0;
        // A lower next time means next lies in the following control point, so time rises toward 1
        // within the prev control point.
        if (nextPoint.time < prevPoint.time)
        {
            time = Mathf.Lerp(prevPoint.time, 1, lerp);
        }
        else
        {
            time = Mathf.Lerp(prevPoint.time, nextPoint.time, lerp);
        }

        TrackControlPoint controlPoint = controlPoints[prevPoint.index];
        return controlPoint.Surface.GetTransformInfo(rotation, time, controlPoint.transform, surfacePoint);
    }

    /// <summary>
    /// Only time is interpolated; index, segment, distance, position and vectors stay those of the
    /// earlier sample.
    /// </summary>
    public TrackPointInfo GetTrackPointAtDistance(float distance)
    {
        int prev = 0;
        int next = 0;
        float lerp = GetPointIndicesNearDistance(distance, out prev, out next);

        TrackPointInfo prevPoint = points[prev];
        TrackPointInfo nextPoint = points[next];

        TrackPointInfo point = prevPoint.Copy();

        if (nextPoint.time < prevPoint.time)
        {
            // Same wrap as in GetTransformAtDistance: time runs toward 1 when next starts a new
            // control point.
            point.time = Mathf.Lerp(prevPoint.time, 1, lerp);
        }
        else
        {
            point.time = Mathf.Lerp(prevPoint.time, nextPoint.time, lerp);
        }

        return point;
    }
}
