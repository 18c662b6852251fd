using System.Collections.Generic;
using UnityEngine;

// Job 7: fixed camera paths take the racer's target; the hangar camera drags.
public class CameraTests
{
	public CameraTests() { Host.Reset(); }

	static float AngleTo(Transform from, Vector3 to)
	{
		float cos = Vector3.Dot(from.forward, (to - from.position).normalized);
		return Mathf.Acos(Mathf.Clamp(cos, -1f, 1f)) * Mathf.Rad2Deg;
	}

	[Fact]
	public void FixedCameraPathTakesTheRacersTargetAlongItsCurve()
	{
		RaceController rc;
		Racer racer = RacerTests.StartScene(false, out rc);
		Host.Run(3f);

		// A path beside the track a little ahead of the racer, its trigger round the racer's way.
		VectorTransform ahead = Track.Instance.GetTransformAtDistance(racer.trackPointInfo.distance + 40f, 0f, true);
		GameObject go = new GameObject("Camera Path");
		go.SetActive(false);
		FixedCameraPath path = go.AddComponent<FixedCameraPath>();
		go.GetComponent<SphereCollider>().radius = 15f;
		path.curve = new PolyCurve();
		path.controlPoints = new List<Vector3> { new Vector3(20, 10, 0), new Vector3(20, 10, 60), new Vector3(0, 15, 120) };
		go.transform.position = ahead.position;
		go.SetActive(true);
		path.UpdatePath();

		int changes = 0;
		FixedCameraTarget.OnFixedCameraChangedHandler onChanged = (r, t) => changes++;
		FixedCameraTarget.OnFixedCameraChanged += onChanged;
		try
		{
			Host.Run(2f);
		}
		finally { FixedCameraTarget.OnFixedCameraChanged -= onChanged; }

		FixedCameraTarget target = racer.fixedCameraTarget;
		// Each of the racer's colliders entering the trigger starts the follow again.
		Assert.InRange(changes, 1, 2);
		Assert.Same(path, target.path);
		Assert.Same(go.transform, target.transform.parent);
		Assert.Equal(CameraTarget.Mode.Track, target.mode);

		// It moves on along the curve, looking at the racer.
		Vector3 before = target.transform.position;
		Host.Run(0.5f);
		Vector3 after = target.transform.position;
		Assert.InRange(Vector3.Distance(before, after), 1f, 30f);
		Assert.InRange(Vector3.Distance(after, path.curve.GetPointAtDistance(Vector3.Distance(go.transform.position + path.controlPoints[0], after))), 0f, 3f);
		Assert.InRange(AngleTo(target.transform, racer.transform.position), 0f, 1f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void HangarCameraDragsRoundThePlaneAndResets()
	{
		GameObject cam = new GameObject("Hangar Camera");
		cam.SetActive(false);
		cam.transform.position = new Vector3(0, 2, -10);
		PlaneCameraManager manager = cam.AddComponent<PlaneCameraManager>();
		manager.defaultPosition = new GameObject("Plane").transform;
		manager.dragViewPivot = new GameObject("Drag Pivot").transform;
		manager.dragViewTransform = new GameObject("Drag View").transform;
		manager.dragViewTransform.parent = manager.dragViewPivot;
		manager.dragViewTransform.localPosition = new Vector3(0, 0, -5);
		manager.sentitivity = 90f;
		cam.SetActive(true);
		Assert.InRange(AngleTo(cam.transform, Vector3.zero), 0f, 0.1f);

		// A half-screen drag to the right turns the pivot 45 degrees, and the camera turns to the
		// drag view.
		manager.DragView(new Vector2(Screen.width * 0.5f, 0));
		Assert.InRange(manager.dragViewPivot.eulerAngles.y, 44.9f, 45.1f);
		Host.Run(2f);
		Assert.InRange(AngleTo(cam.transform, manager.dragViewTransform.position), 0f, 1f);

		// One drag turns at most 179 degrees.
		manager.DragView(new Vector2(Screen.width * 10f, 0));
		Assert.InRange(manager.dragViewPivot.eulerAngles.y, 223.9f, 224.1f);

		manager.Reset(true);
		Assert.Same(manager.defaultPosition, manager.target);
		Assert.Equal(0f, manager.dragViewPivot.eulerAngles.y);
		Assert.InRange(AngleTo(cam.transform, Vector3.zero), 0f, 0.1f);
		Assert.Empty(Host.Exceptions);
	}
}
