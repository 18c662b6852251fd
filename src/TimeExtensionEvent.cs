/*
 * Runs an endless-distance mode against a countdown. Race start sets the clock to startTime, each
 * frame drains it, and driving through a time gate adds timePerGate. Gates exist one at a time:
 * whenever TimeGate reports a pass or a miss, the next is spawned ahead of the player, with the
 * spacing growing with each gate hit. At zero the player's thrust is cut, and once the engine has
 * nearly stopped the race is marked finished. The player's distance then becomes the result, star
 * rating and leaderboard value.
 */
using UnityEngine;

public class TimeExtensionEvent : AbstractEvent
{
    public GameObject timeGatePrefab;
    public float distanceOneStar = 2000f;
    public float distanceTwoStar = 3000f;
    public float distanceThreeStar = 3500f;

    public float startTime = 45f;
    public float timePerGate = 15f;
    public float gateSpacing = 150f;
    public float gateSpacingIncriment = 15f;

    private static string timeLeft = "TIME_LEFT";

    public override RaceEventType eventType
    {
        get { return RaceEventType.TimeExtension; }
    }

    public override LeaderboardType leaderboardType
    {
        get { return LeaderboardType.Distance; }
    }

    public override LeaderboardOrder leaderboardOrder
    {
        get { return LeaderboardOrder.Highest; }
    }

    public override string FormatScore(float value)
    {
        return Utility.FormatDistanceString(value);
    }

    public override void StartEvent()
    {
        SubscribeEvents();
        // The first gate sits at absolute track distance gateSpacing, not relative to the player;
        // later ones come from SpawnNextGate.
        SpawnTimeGate(gateSpacing);
    }

    public override void UpdateEvent()
    {
        // The clock drains every frame; once it drops to zero or below it is pinned back to 0
        // below.
        RaceState.current.timeLeft -= Time.deltaTime;

        bool hasTimeLeft = RaceState.current.timeLeft > 0;
        Racer player = RaceController.Instance.Player;

        if (player == null)
        {
            Debug.LogError("Null Player!");
            return;
        }

        player.engine.thrustEnabled = hasTimeLeft;

        if (!hasTimeLeft)
        {
            RaceState.current.timeLeft = 0;

            // Stop player on out of time
            // Check against engine normal, because grinding can mean you're not actually slowing to a complete stop
            if (player.engine.engineNormal < 0.2f)
            {
                // Until engineNormal falls under 0.2 the player coasts without thrust; once the
                // race is marked finished, thrust is handed back.
                player.FinishedRace = true;
                player.engine.thrustEnabled = true;
            }
        }
    }

    public override void NotifyFinishedEvent()
    {
    }

    public override void ExitEvent()
    {
        UnsubscribeEvents();
    }

    public override RaceEventType EventType
    {
        get { return RaceEventType.TimeExtension; }
    }

    public override float GetResultNormal()
    {
        Racer player = RaceController.Instance.Player;

        // Thresholds are strict: with the defaults, exactly 3000 gives 0.33 and 3000.1 gives 0.66.
        if (player.FinishDistance > distanceThreeStar)
        {
            return 1f;
        }

        if (player.FinishDistance > distanceTwoStar)
        {
            return 0.66f;
        }

        if (player.FinishDistance > distanceOneStar)
        {
            return 0.33f;
        }

        return 0f;
    }

    public override float GetLeaderboardValue()
    {
        return RaceController.Instance.Player.FinishDistance;
    }

    public override int GetCurrentScore()
    {
        return RaceState.current.score;
    }

    public override void SetCurrentScore(int score)
    {
        RaceState.current.score = score;
        RaiseOnScoreChanged(RaceState.current.score, null);
    }

    public override void IncrementCurrentScore(int scoreIncrease, string description)
    {
        RaceState.current.score += scoreIncrease;
        RaiseOnScoreChanged(RaceState.current.score, null);
    }

    protected override void SubscribeEvents()
    {
        RaceController.OnRaceStart += OnRaceStart;
        Racer.OnCheckPoint += OnRacerCheckPoint;
        Racer.OnFinishedRace += OnRacerFinished;

        TimeGate.OnGatePassed += OnGatePassed;

        Racer.OnLapComplete += OnRacerLapComplete;
    }
    protected override void UnsubscribeEvents()
    {
        RaceController.OnRaceStart -= OnRaceStart;
        Racer.OnCheckPoint -= OnRacerCheckPoint;
        Racer.OnFinishedRace -= OnRacerFinished;

        TimeGate.OnGatePassed -= OnGatePassed;

        Racer.OnLapComplete -= OnRacerLapComplete;
    }

    public override float GetRaceProgress(Racer racer)
    {
        // This mode reports no progress fraction.
        return 0f;
    }

    #region Callbacks

    private void OnRaceStart(RaceController rc)
    {
        if (rc == null)
        {
            return;
        }

        RaceState state = RaceState.current;

        if (state == null)
        {
            return;
        }

        // The clock is set on race start, not in StartEvent, which only hooks this handler.
        state.timeLeft = startTime;
    }

    private void OnGatePassed(bool gatePassed)
    {
        if (gatePassed)
        {
            // A miss adds no time but still spawns a gate, so each reported gate is followed by
            // one new gate.
            ++RaceState.current.timeGatesHit;
            RaceState.current.timeLeft += timePerGate;
        }
        SpawnNextGate();
    }

    #endregion


    #region Methods

    private void SpawnNextGate()
    {
        Racer player = RaceController.Instance.Player;

        if (player == null)
        {
            Debug.LogError("Null Player!");
            return;
        }

        // The gap ahead is gateSpacing + gateSpacingIncriment × gates hit, capped at trackLength -
        // 50. With the defaults and 4 hits it is 150 + 60 = 210; on a 200-long track the cap makes
        // it 150.
        float distToSpawn = player.trackPointInfo.distance;

        // space out gates as player goes further
        distToSpawn += Mathf.Min(gateSpacing + (gateSpacingIncriment * RaceState.current.timeGatesHit), Track.Instance.trackLength - 50);
        // The sum can pass trackLength; SpawnTimeGate wraps it.
        SpawnTimeGate(distToSpawn);
    }

    private void SpawnTimeGate(float distance)
    {
        Racer player = RaceController.Instance.Player;
        Track track = Track.Instance;
        WaypointController wc = WaypointController.Instance;

        if (player == null)
        {
            Debug.LogError("Null Player!");
            return;
        }

        if (track == null)
        {
            Debug.LogError("Null Track!");
            return;
        }

        if (wc == null)
        {
            Debug.LogError("Null Waypoint Controller!");
            return;
        }

        // max distance is track length
        while (distance > track.trackLength)
        {
            // Brings the distance into [0, trackLength]: on a 1000 track, 2180 becomes 1180 and
            // then 180; exactly trackLength is left as it is.
            distance -= track.trackLength;
        }

        // If distance is less than 0, loop around to the end
        while (distance < 0)
        {
            distance += track.trackLength;
        }

        Waypoint wpPrev, wpNext;
        wc.GetPrevNext(distance, out wpPrev, out wpNext);

        float wpDistance = 0f;

        // Lap-seam span, as in AIControls steering: previous 950 and next 30 on a 1000 track give
        // 80.
        if (wpNext.point.distance < wpPrev.point.distance)
        {
            wpDistance = wpNext.point.distance + track.trackLength - wpPrev.point.distance;
        }
        else
        {
            wpDistance = wpNext.point.distance - wpPrev.point.distance;
        }

        // t is the fraction of the way from wpPrev to wpNext at which the gate sits. Past the lap
        // seam distance starts again from 0, so one track length is added to it there.
        float fromPrev = distance - wpPrev.point.distance;
        if (wpNext.point.distance < wpPrev.point.distance && distance < wpNext.point.distance)
        {
            fromPrev += track.trackLength;
        }
        // With that pair, distance 10 gives fromPrev 60 and t 0.75.
        float t = fromPrev / wpDistance;

        Waypoint spawnPoint = Waypoint.Lerp(track, wpPrev, wpNext, t); // create dynamic waypoint based on previous & next points
        VectorTransform vt = track.GetTransformAtDistance(distance, spawnPoint.rotation); // calculate world position based on relative rotation & offset

        Debug.Log(string.Format("Spawning gate at distance [{0}] rotation [{1}]", distance, spawnPoint.rotation));

        // The gate comes from the race controller's instance group; only position and rotation are
        // set here, facing along the track transform's forward with its up.
        GameObject timeGatePrefabInstance = RaceController.Instance.instanceGroup.Spawn(timeGatePrefab);
        TimeGate timeGateScript = timeGatePrefabInstance.GetComponent<TimeGate>();

        timeGateScript.transform.position = vt.position;
        timeGateScript.transform.rotation = Quaternion.LookRotation(vt.forward, vt.up);
    }

    private void OnRacerCheckPoint(Racer racer, CheckPoint checkPoint)
    {
        // Crossing checkpoint 0 adds a lap for whichever racer passed it.
        if (checkPoint.id == 0)
        {
            racer.CurrentLap++;
        }
    }

    private void OnRacerLapComplete(Racer racer, int nextLap)
    {

    }

    private void OnRacerFinished(Racer racer)
    {
        RaceController rc = RaceController.Instance;

        // Only the player's finish builds a result, and the distance reached feeds its text, star
        // normal and leaderboard value.
        if (racer.isPlayer)
        {
            rc.currentResult = new EventResult();
            rc.currentResult.leagueEvent = PlayState.current.activeEvent;
            rc.currentResult.league = PlayState.current.activeLeague;
            rc.currentResult.score = rc.currentEvent.GetCurrentScore();
            rc.currentResult.resultString = AbstractEvent.FormatDistance(racer.FinishDistance);
            rc.currentResult.normal = GetResultNormal();
            rc.currentResult.wasQuit = false;
            rc.currentResult.leaderboardValue = GetLeaderboardValue();
        }
    }

    #endregion

    public override string iconSprite
    {
        get { return "IconTimeExtension"; }
    }

    public override int iconSpriteHeight
    {
        get { return 100; }
    }

    public override int iconSpriteWidth
    {
        get { return 100; }
    }
}
