/*
 * Runs a fixed-lap time trial scored on its best lap. The lap clock restarts at each crossing of
 * the line, and the fastest completed lap is kept in the shared RaceState. Each new best lap is
 * turned into a ghost from the racer's recorded history. Crossing checkpoint 0 counts a lap, and
 * finishing the last lap marks the racer finished. The player's finish then builds the result from
 * the best lap, where lower times earn more stars.
 */
using UnityEngine;

public class TimeTrialEvent : AbstractEvent
{
    public int laps = 3;

    public float timeOneStar = 60f;
    public float timeTwoStar = 50f;
    public float timeThreeStar = 40f;

    private static string timeLeft = "TIME_LEFT";

    public override RaceEventType eventType
    {
        get { return RaceEventType.TimeTrial; }
    }

    public override LeaderboardType leaderboardType
    {
        get { return LeaderboardType.Time; }
    }

    public override LeaderboardOrder leaderboardOrder
    {
        get { return LeaderboardOrder.Lowest; }
    }

    public override string FormatScore(float value)
    {
        return Utility.FormatTimeString(value, "{0}:{1:00}.{2:00}s");
    }

    public override int LapCount
    {
        get { return laps; }
    }

    public override void StartEvent()
    {
        SubscribeEvents();
        RaceState.current.currentLapTime = 0;
        // History recording gives OnRacerLapComplete a lap to turn into a ghost.
        RaceController.Instance.Player.RecordHistory = true;
    }

    public override void UpdateEvent()
    {
        // Before the first crossing of the line (lap 0) the clock stays at 0.
        if (RaceController.Instance.Player.CurrentLap > 0)
        {
            RaceState.current.currentLapTime = Time.time - RaceState.current.lapStartTime;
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
        get { return RaceEventType.TimeTrial; }
    }

    public override float GetLeaderboardValue()
    {
        return RaceController.Instance.raceState.bestLapTime;
    }

    public override float GetResultNormal()
    {
        RaceState state = RaceController.Instance.raceState;

        // Lower is better and the thresholds are strict: with the defaults, 39.9 s gives 1, 45
        // gives 0.66, 55 gives 0.33, and 60 or more gives 0.
        if (state.bestLapTime < timeThreeStar)
        {
            return 1f;
        }

        if (state.bestLapTime < timeTwoStar)
        {
            return 0.66f;
        }

        if (state.bestLapTime < timeOneStar)
        {
            return 0.33f;
        }

        return 0f;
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
        Racer.OnLapComplete += OnRacerLapComplete;
    }
    protected override void UnsubscribeEvents()
    {
        RaceController.OnRaceStart -= OnRaceStart;
        Racer.OnCheckPoint -= OnRacerCheckPoint;
        Racer.OnFinishedRace -= OnRacerFinished;
        Racer.OnLapComplete -= OnRacerLapComplete;
    }

    public override float GetRaceProgress(Racer racer)
    {
        float normal = racer.trackPointInfo.distance / Track.Instance.trackLength;

        // Completed laps plus the fraction of the current one, over the lap count: lap 1 at 250 of
        // 1000 with 3 laps gives 1.25 / 3 ≈ 0.42.
        return (racer.CurrentLap + normal) / laps;
    }

    #region Callbacks

    private void OnRaceStart(RaceController rc)
    {
        if (rc == null)
        {
            Debug.LogError("Null Race Controller");
            return;
        }

        RaceState state = RaceState.current;

        if (state == null)
        {
            Debug.LogError("Null Race State");
            return;
        }

        state.currentLapTime = 0;
        state.lapStartTime = Time.time;
        // -1 marks that no lap has been timed yet; OnRacerLapComplete tests for it.
        state.bestLapTime = -1f;
    }

    private void OnRacerCheckPoint(Racer racer, CheckPoint checkPoint)
    {
        if (checkPoint.id == 0)
        {
            racer.CurrentLap++;
        }
    }

    private void OnRacerLapComplete(Racer racer, int nextLap)
    {
        RaceState state = RaceState.current;

        if (state == null)
        {
            Debug.LogError("Null State");
            return;
        }

        // nextLap 1 is the first crossing of the line, which ends the run-up. No full lap has been
        // timed yet, so best-lap tracking is skipped, but the lap clock starts from here.
        if (nextLap != 1)
        {
            float currentLapTime = state.currentLapTime;

            // The bestLapTime < 0 test makes the first timed lap the best.
            if (currentLapTime < state.bestLapTime || state.bestLapTime < 0)
            {
                state.bestLapTime = currentLapTime;

                // Each new best replaces historyBest and spawns a ghost from it with the racer's
                // config.
                racer.historyBest = racer.historyCurrent.GetStaticCopy();
                RaceController.Instance.SpawnGhost(racer.historyBest, racer.config);
            }
        }

        state.lapStartTime = Time.time;
        state.currentLapTime = 0;

        // With laps 3, the crossings with nextLap 2, 3 and 4 close the three timed laps, and
        // nextLap 4 finishes the race.
        if (nextLap > laps)
        {
            racer.FinishedRace = true;
        }
    }

    private void OnRacerFinished(Racer racer)
    {
        RaceController rc = RaceController.Instance;
        RaceState state = RaceController.Instance.raceState;

        if (racer.isPlayer)
        {
            rc.currentResult = new EventResult();
            rc.currentResult.leagueEvent = PlayState.current.activeEvent;
            rc.currentResult.league = PlayState.current.activeLeague;
            rc.currentResult.score = rc.currentEvent.GetCurrentScore();
            // The result text shows the best lap time.
            rc.currentResult.resultString = AbstractEvent.FormatTime(state.bestLapTime);
            rc.currentResult.normal = GetResultNormal();
            rc.currentResult.leaderboardValue = GetLeaderboardValue();
            rc.currentResult.wasQuit = false;
        }
    }

    #endregion

    public override string iconSprite
    {
        get { return "IconTimeTrial"; }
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
