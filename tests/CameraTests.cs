using System.Collections.Generic;
using UnityEngine;

// The race camera follows the mode in the options, then a fixed camera after the finish;
// fixed camera paths take the racer's target; the hangar camera drags.
public class CameraTests : System.IDisposable
{
	public CameraTests() { Host.Reset(); PlayState.current = new PlayState(); }

	public void Dispose() { PlayState.current = new PlayState(); }

	static float AngleTo(Transform from, Vector3 to)
	{
		float cos = Vector3.Dot(from.forward, (to - from.position).normalized);
		return Mathf.Acos(Mathf.Clamp(cos, -1f, 1f)) * Mathf.Rad2Deg;
	}

	[Fact]
	public void RaceCameraFollowsTheChosenModeThenAFixedTargetAfterTheFinish()
	{
		AbstractEvent e;
		RaceController rc = RaceTests.Load(0, out e);
		((ClassicRaceEvent)e).laps = 1;
		Transform cam = Object.FindObjectOfType<RaceCamera>().transform;
		Racer player = rc.Player;
		System.Func<CameraTarget.Mode, float> gap = mode => Vector3.Distance(cam.position, System.Array.Find(player.GetComponentsInChildren<CameraTarget>(), t => t.mode == mode).transform.position);

		Host.Run(6f);
		Assert.Equal(RaceControllerState.Racing, rc.state);
		Assert.InRange(gap(CameraTarget.Mode.ChaseFar), 0f, 3f);
		OptionsManager.CycleCameraMode();
		Host.Run(1f);
		Assert.InRange(gap(CameraTarget.Mode.ChaseClose), 0f, 2f);
		OptionsManager.CycleCameraMode();
		Host.Step(1f / 60f);
		Assert.InRange(gap(CameraTarget.Mode.Cockpit), 0f, 0.01f);

		// After the finish AI controls fly the plane on, and a post-race path gives it a fixed camera.
		AIControls autopilot = player.GetComponent<AIControls>();
		for (int i = 0; i < 60 * 60 && rc.state != RaceControllerState.Finished; i++) Host.Step(1f / 60f);
		float finish = player.DistanceTravelled;
		Host.Run(10f);
		Assert.NotSame(autopilot, player.GetComponent<AIControls>());
		Assert.InRange(player.DistanceTravelled - finish, 200f, 1000f);
		Assert.NotNull(player.fixedCameraTarget.path);
		Assert.InRange(Vector3.Distance(cam.position, player.fixedCameraTarget.transform.position), 0f, 0.01f);
		Assert.Empty(Host.Exceptions);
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
