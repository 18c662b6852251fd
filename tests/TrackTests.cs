using System;
using UnityEngine;

// The ring track's geometry that racing rests on: nearest point, distance along, the tube's
// surface, the lap seam and the AI waypoints.
public class TrackTests
{
	public TrackTests() { Host.Reset(); }

	// A point height above the ring's tube at angle round the ring (radians from control point 0)
	// and rotation round the tube (fraction of a turn from the top, towards the right).
	static Vector3 At(float angle, float rotation, float height)
	{
		Vector3 centre = new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle)) * SceneBuilder.RingRadius;
		Quaternion frame = Quaternion.LookRotation(new Vector3(Mathf.Cos(angle), 0, -Mathf.Sin(angle)), Vector3.up);
		float a = rotation * 2 * Mathf.PI;
		return centre + frame * new Vector3(Mathf.Sin(a), Mathf.Cos(a), 0) * (SceneBuilder.TubeRadius + height);
	}

	// The shorter turn between two rotations.
	static float Turn(float a, float b)
	{
		return MathUtility.FractPart(b - a + 0.5f) - 0.5f;
	}

	[Fact]
	public void NearestPointGivesDistanceAlongAndWrapsAtTheLapSeam()
	{
		Track track = SceneBuilder.BuildTrack();
		float length = track.trackLength;
		Assert.Equal(2 * Math.PI * SceneBuilder.RingRadius, length, 0.5);

		// Either side of the seam the distance runs to the lap's end and starts again from 0.
		foreach (float angle in new float[] { 0.005f, 1f, 3f, 2 * Mathf.PI - 0.005f })
		{
			TrackPointInfo point = track.FindNearestTrackPoint(At(angle, 0.1f, 3f));
			Assert.Equal(angle * SceneBuilder.RingRadius, point.distance, 0.5);
			Assert.Equal((int)(angle / (2 * Mathf.PI / SceneBuilder.ControlPointCount)), point.index);
		}

		float spacing = length / track.points.Length + 0.1f;
		Assert.InRange(track.GetTrackPointAtDistance(-10).distance, length - 10 - spacing, length - 10);
		Assert.InRange(track.GetTrackPointAtDistance(length + 10).distance, 10 - spacing, 10);

		// The tree finds the same nearest sample as a search of every sample.
		System.Random random = new System.Random(4);
		for (int i = 0; i < 200; i++)
		{
			Vector3 p = new Vector3(random.Next(-200, 200), random.Next(-30, 30), random.Next(-200, 200));
			float best = float.PositiveInfinity;
			foreach (TrackPointInfo sample in track.points)
				best = Math.Min(best, (sample.position - p).sqrMagnitude);
			Assert.Equal(best, (track.points[track.pointTree.FindNearest(p)].position - p).sqrMagnitude);
		}
	}

	[Fact]
	public void SurfaceGivesHeightNormalAndRotationRoundTheTube()
	{
		Track track = SceneBuilder.BuildTrack();
		foreach (float rotation in new float[] { 0f, 0.3f, 0.75f })
		{
			Vector3 position = At(2f, rotation, 3f);
			TrackPointInfo point = track.FindNearestTrackPoint(position);
			TrackControlPoint controlPoint = track.controlPoints[point.index];
			TrackSurface.SurfaceInfo info = controlPoint.Surface.GetSurfaceInfo(point, position, 2f);
			Assert.Equal(3, info.distance, 0.05);
			Assert.Equal(0, Turn(rotation, point.GetRotation(info.normal)), 0.002);
			Assert.True((controlPoint.GetNormalAtRotation(point.time, rotation) - info.normal).magnitude < 0.01);

			// The pose at that rotation is the surface under the racer, facing it.
			VectorTransform pose = track.GetTransformAtDistance(point.distance, rotation, true);
			Assert.True((pose.position + pose.up * 3f - position).magnitude < 0.5f);
		}

		// Under a solid tube the height is negative, which the engine pushes back out.
		Vector3 below = At(2f, 0.3f, -2f);
		TrackPointInfo under = track.FindNearestTrackPoint(below);
		Assert.True(track.controlPoints[under.index].Surface.IsSolid);
		Assert.Equal(-2, track.controlPoints[under.index].Surface.GetSurfaceInfo(under, below, 2f).distance, 0.05);

		// Inside a tunnel on the same curve the normal points in and rotation 0 is the floor.
		TrackControlPoint first = track.controlPoints[0];
		SurfaceTunnel tunnel = new SurfaceTunnel();
		tunnel.curve = first.solidSurface.curve;
		tunnel.size = first.solidSurface.size;
		VectorTransform wall = tunnel.GetTransformInfo(0.3f, 0.5f, first.transform, true);
		Vector3 inside = wall.position + wall.up * 4f;
		TrackPointInfo near = track.FindNearestTrackPoint(inside);
		TrackSurface.SurfaceInfo inTunnel = tunnel.GetSurfaceInfo(near, inside, 2f);
		Assert.Equal(4, inTunnel.distance, 0.05);
		Assert.Equal(0.3f, near.GetRotation(inTunnel.normal), 0.002);

		// A transition starts flat, level with the top of the tube, and ends as the tube.
		SurfaceTransition transition = new SurfaceTransition();
		transition.curve = tunnel.curve;
		transition.size = tunnel.size;
		TrackPointInfo start = track.points[0];
		Vector3 overFloor = start.position + Vector3.up * (SceneBuilder.TubeRadius + 3f) + Vector3.forward * 8f;
		TrackSurface.SurfaceInfo onFloor = transition.GetSurfaceInfo(start, overFloor, 2f);
		Assert.Equal(3, onFloor.distance, 0.01);
		Assert.True((onFloor.normal - Vector3.up).magnitude < 0.001f);
		Assert.Equal(SceneBuilder.TubeRadius, transition.GetTransformInfo(0.1f, 0f, first.transform, true).position.y, 0.01);
		VectorTransform end = transition.GetTransformInfo(0.3f, 1f, first.transform, true);
		Assert.True((end.position - first.solidSurface.GetTransformInfo(0.3f, 1f, first.transform, true).position).magnitude < 0.01f);
	}

	[Fact]
	public void WaypointsGiveNeighboursAndBlendAcrossTheSeam()
	{
		Track track = SceneBuilder.BuildTrack();
		WaypointController controller = WaypointController.Instance;
		Waypoint[] waypoints = controller.waypoints;
		float step = track.trackLength / waypoints.Length;
		Waypoint prev, next;

		controller.GetPrevNext(step * 2.5f, out prev, out next);
		Assert.Same(waypoints[2], prev);
		Assert.Same(waypoints[3], next);
		// Past the last waypoint the next is the first; a look-ahead past the lap wraps round.
		controller.GetPrevNext(track.trackLength - 1, out prev, out next);
		Assert.Same(waypoints[waypoints.Length - 1], prev);
		Assert.Same(waypoints[0], next);
		controller.GetPrevNext(track.trackLength + step * 1.5f, out prev, out next);
		Assert.Same(waypoints[1], prev);

		// Half-way across the seam, and the short way round between rotations 0.94 and 0.
		Waypoint last = waypoints[waypoints.Length - 1];
		Waypoint middle = Waypoint.Lerp(track, last, waypoints[0], 0.5f);
		Assert.InRange(middle.point.distance, track.trackLength - step / 2 - 4.5f, track.trackLength - step / 2);
		Assert.Equal(MathUtility.FractPart(last.rotation + (1 - last.rotation) / 2), middle.rotation, 0.001);
	}
}
