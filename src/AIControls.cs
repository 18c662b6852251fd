/*
 * Drives a racer by writing steer and thrust inputs, starting when the race starts or at once if
 * it is already running. Awake adds the component to the racer's control inputs and hooks the
 * race-start and finish events. Race start launches the Tick coroutine, which runs Drive every
 * frame. On jittered deadlines, Tick also re-aims in UpdateSteering and fires any held powerup
 * through UpdatePowerup. Steering follows the track rotation interpolated between the waypoints
 * around a look-ahead point, is damped by how fast that target changes, and is forced to full lock
 * when either of two short forward raycasts hits. Speed eases toward a target set by a skill value
 * and is applied as the engine's speed multiplier.
 */
using System.Collections;
using UnityEngine;

public class AIControls : BaseControls
{
    public Racer racer;
    public Track track;
    public float speed = 1;
    public float raceSpeed = 1;
    public float postRaceSpeed = 1;
    public float targetRotation;
    public LayerMask obstacleMask;
    public bool printMyRayStuff = false;

    public float updateInterval = 0.5f;
    public float currentSpeed = 1;
    private float pathingSkill = 1;
    private float turningSpeed = 1;
    public float skillNormal = 1;

    private float opponents;

    private float speedChangeVelocity;

    public float steerVelocity;
    public float steerDamping = 5;
    private float steerDelta;
    public float steerPower = 3;
    private float previousWaypointDelta = 0;

    private float aiOffset;
    private float aiOffsetTarget;
    private float aiOffsetChangeVelocity;

    private float tickInterval = 15f;

    private float powerupInterval;

    private float nextOffsetTargetTick;
    private float nextPowerupTick;
    private float nextSteerTick;

    private float steerTickInterval = 0.5f;

    private Waypoint wpPrev, wpNext;

    private void Awake()
    {
        // Replaces any inspector value on every Awake; the raycasts in UpdateSteering use only
        // this mask.
        obstacleMask.value = -274433;

        racer = GetComponent<Racer>();
        // Every other AIControls on the same object is destroyed, so only one controller writes
        // this racer's inputs.
        AIControls[] others = GetComponents<AIControls>();
        foreach (AIControls other in others)
        {
            if (other != this)
            {
                Destroy(other);
            }
        }

        RaceController.OnRaceStart += OnRaceStart;
        Racer.OnFinishedRace += OnFinishedRace;

        racer.controlInputs.Add(this);

        // If the component appears after the race has begun, the OnRaceStart event has already
        // fired, so the handler is run directly.
        if (RaceController.Instance.state == RaceControllerState.Racing)
        {
            OnRaceStart(RaceController.Instance);
        }
    }

    private void OnDestroy()
    {
        RaceController.OnRaceStart -= OnRaceStart;
        Racer.OnFinishedRace -= OnFinishedRace;

        racer.controlInputs.Remove(this);

        StopAllCoroutines();
        CancelInvoke();
    }

    private void OnRaceStart(RaceController rc)
    {
        speed = raceSpeed + Random.Range(-0.2f, 0.1f);

        // Grab refs
        track = Track.Instance;

        // Caclulate sighting advantage
        opponents = rc.racers.Count * 0.4f;

        // Each call starts another Tick loop; ForceStart also comes through here, and
        // StopAllCoroutines in OnDestroy ends them.
        StartCoroutine(Tick());
    }

    public void ForceStart(bool preFinish = true)
    {
        OnRaceStart(RaceController.Instance);
        speed = preFinish ? raceSpeed : postRaceSpeed;
    }

    private void OnFinishedRace(Racer racer)
    {
        if (racer == this.racer)
        {
            speed = postRaceSpeed;
        }
    }

    private IEnumerator Tick()
    {
        RaceController rc = RaceController.Instance;
        WaypointController wc = WaypointController.Instance;

        while (rc != null && wc != null)
        {
            float time = Time.time;

            // Deadlines step on from their previous value, not from now, and start at 0, so after
            // a long gap a branch runs on consecutive frames until it catches up with Time.time.
            if (time > nextOffsetTargetTick)
            {
                aiOffsetTarget = Random.Range(-1f, 0f);
                nextOffsetTargetTick += tickInterval;
            }

            if (time > nextPowerupTick)
            {
                nextPowerupTick += UpdatePowerup();
            }

            if (time > nextSteerTick)
            {
                // A random step in [0, steerTickInterval) spaces the re-steers irregularly and is
                // passed on as dt for look-ahead and damping.
                float delta = Random.Range(0f, steerTickInterval);
                nextSteerTick = nextSteerTick + delta;
                UpdateSteering(rc, wc, delta);
            }

            Drive(rc, wc);

            yield return null;
        }
    }

    private float UpdatePowerup()
    {
        if (racer.config.HasPowerup)
        {
            Ability ability = racer.config.GetPowerupAbility();
            ability.Activate(racer, null);
            // Next attempt comes after a random wait between the ability's aiTimeoutMin and
            // aiTimeoutMax (0.5 to 1.5 s by default); with nothing held, it comes after
            // aiTimeoutDefault.
            return PlayState.current.RandomRange(ability.config.aiTimeoutMin, ability.config.aiTimeoutMax);
        }

        return AbilityConfig.aiTimeoutDefault;
    }

    private void UpdateSteering(RaceController rc, WaypointController wpController, float dt)
    {
        TrackPointInfo tpi = racer.trackPointInfo;
        // Waypoints are picked around where the racer will be after dt: distance 400 at speed 20
        // with dt 0.25 looks up 405.
        wpController.GetPrevNext(tpi.distance + racer.CurrentSpeed * dt, out wpPrev, out wpNext);

        float wpDistance = 0f;

        // Next below previous means the pair straddles the lap seam: on a 1000 track, previous 950
        // and next 30 give a span of 30 + 1000 - 950 = 80.
        if (wpNext.point.distance < wpPrev.point.distance)
        {
            wpDistance = wpNext.point.distance + track.trackLength - wpPrev.point.distance;
        }
        else
        {
            wpDistance = wpNext.point.distance - wpPrev.point.distance;
        }
        // Past the lap seam the distance starts again from 0, so one track length is added to it.
        float fromPrev = tpi.distance - wpPrev.point.distance;
        if (wpNext.point.distance < wpPrev.point.distance && tpi.distance < wpNext.point.distance)
        {
            fromPrev += track.trackLength;
        }
        // t uses the current distance, not the look-ahead one; with that pair, distance 10 gives
        // fromPrev 60 and t = 60 / 80 = 0.75.
        float t = fromPrev / wpDistance;

        Waypoint wp = Waypoint.Lerp(track, wpPrev, wpNext, t);
        float delta = wp.GetRotation(racer) - racer.engine.rotationNormal;
        // Rotations wrap at 1, so the difference is folded into [-0.5, 0.5] to take the short way
        // round: target 0.95 against heading 0.05 gives 0.9, folded to -0.1, then times steerPower
        // 3 gives -0.3.
        delta = delta > 0.5f ? delta - 1 : delta < -0.5f ? delta + 1 : delta;
        delta *= steerPower;

        // Scaled deltas of 0.1 and then 0.3 give steerVelocity 0.2; with steerDamping 5 and dt 0.2
        // the steer becomes 0.3 - 0.2 = 0.1.
        steerVelocity = Mathf.Abs(delta - previousWaypointDelta);
        previousWaypointDelta = delta;

        // Damping takes the size of the change in delta since the previous steering tick off the
        // steer, toward zero on either side.
        steerDelta = delta - Mathf.Sign(delta) * steerVelocity * steerDamping * dt;

        // raycast for obstacle avoidance
        float rayDist = 2;
        RaycastHit rh1, rh2;
        Ray r1 = new Ray(transform.position, transform.TransformDirection(new Vector3(-1f, 0f, 3f)) * rayDist);
        Ray r2 = new Ray(transform.position, transform.TransformDirection(new Vector3(1f, 0f, 3f)) * rayDist);
        Physics.Raycast(r1, out rh1, rayDist, obstacleMask);
        Physics.Raycast(r2, out rh2, rayDist, obstacleMask);

        if (printMyRayStuff)
        {
            if (rh1.collider != null)
            {
                Debug.Log(racer.name + " L:" + rh1.distance + " Hit:" + rh1.collider.name);
            }

            if (rh2.collider != null)
            {
                Debug.Log(racer.name + " R:" + rh2.distance + " Hit:" + rh2.collider.name);
            }
        }

        // An unhit RaycastHit stays default with distance 0, so 0 counts as no hit. The nearer hit
        // wins: a left hit forces +1 and a right hit forces -1, replacing the waypoint steer.
        if ((rh1.distance < rayDist && rh1.distance > 0) && (rh2.distance == 0 || rh1.distance < rh2.distance))
        {
            steerDelta = 1;
            Debug.DrawRay(transform.position, transform.TransformDirection(new Vector3(-1f, 0, 3f)) * rayDist, Color.yellow, 30);
        }
        else if ((rh2.distance < rayDist && rh2.distance > 0) && (rh1.distance == 0 || rh2.distance < rh1.distance))
        {
            steerDelta = -1;
            Debug.DrawRay(transform.position, transform.TransformDirection(new Vector3(1f, 0, 3f)) * rayDist, Color.red, 30);
        }
        else
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(new Vector3(1f, 0, 3f)) * rayDist, Color.white, 30);
            Debug.DrawRay(transform.position, transform.TransformDirection(new Vector3(-1f, 0, 3f)) * rayDist, Color.cyan, 30);
        }

        // Scaled by engineNormal before clamping, so full lock 1 at engineNormal 0.5 gives 0.5.
        inputSteer = Mathf.Clamp(steerDelta * racer.engine.engineNormal, -1, 1) * turningSpeed;
    }

    private void Drive(RaceController rc, WaypointController wpController)
    {
        aiOffset = Mathf.SmoothDamp(aiOffset, aiOffsetTarget, ref aiOffsetChangeVelocity, tickInterval);

        // Decide What Speed We're going this time
        skillNormal = rc.aiRaceScript.GetTargetNormal(racer);

        if (racer.isPlayer)
        {
            skillNormal = 1;
        }

        // Lerp clamps its factor, so skillNormal -1 maps to 0.6, 0 to 0.9, and 1 or more to 1.2.
        float targetSpeed = Mathf.Lerp(0.6f, 1.2f, (skillNormal + 1) * 0.5f);
        // Smooth toward it
        currentSpeed = Mathf.SmoothDamp(currentSpeed, targetSpeed, ref speedChangeVelocity, 3f, Mathf.Infinity);
        racer.engine.speedMultiplier = currentSpeed * rc.currentEvent.aiDifficulty;

        // input
        inputThrust = 1;
    }

    public static float GetAngle(Vector3 p1, Vector3 p2)
    {
        float xDiff = p2.x - p1.x;
        float yDiff = p2.y - p1.y;
        return Mathf.Atan2(yDiff, xDiff) * Mathf.Rad2Deg;
    }

    private void SetWaypoint(Waypoint waypoint)
    {
        if (racer.waypoint != waypoint)
        {
            racer.waypoint = waypoint;
            float rotationError = Random.Range(-waypoint.rotationError, waypoint.rotationError) * pathingSkill;

            // Adds a random error of up to ±rotationError times pathingSkill and wraps to one
            // turn: 0.9 with error 0.2 gives (324 + 72) % 360 = 36, so 0.1. C# % keeps the sign,
            // so a negative sum stays negative.
            targetRotation = (waypoint.rotation * 360 + rotationError * 360) % 360 / 360f;
        }
    }
}
