/*
 * Simulates one racer's hover-vehicle motion: each Update sums gravity along the direction of
 * travel, quadratic drag, engine thrust, boost, a hover spring and steering into one acceleration,
 * adds it to the rigidbody velocity and sets angular velocity to align the racer with the track
 * surface. Handling stats come from ReloadConfig, which loads the vehicle defaults and then adds
 * owned upgrades. SetInput stores thrust and steer for the next Update, and SetBoost raises a
 * boost stage that Update spends down over time. Update also leaves normalized speed, overpower,
 * boost and stability values for other code to read.
 */
using UnityEngine;

[System.Serializable]
public class Engine {    
    private Racer racer;
    private Track track;
    private Rigidbody rigidbody;
    private Transform rootTransform;
    private Transform racerTransform;    
    private TrackPointInfo currentPoint;    
    
    #region Public Fields
    public bool enableOverpowerTest = false;
    [Range(0f, 1f)]
    public float testOverpower = 0f;

    /// <summary>
    /// Eased every Update toward baseEnginePower, raised when moving downhill and lowered uphill;
    /// caps enginePower.
    /// </summary>
    public float maxEnginePower;    
    public float enginePower = 0.0f;
    /// <summary>
    /// Fraction of engine thrust removed: 0 leaves it whole, 0.5 halves it, 1 cancels it.
    /// </summary>
    public float shockPower = 0f;
    public float stunPower = 0f;
    /// <summary>
    /// When false, Update applies neither engine thrust nor the gravity-along-travel force; drag,
    /// hover, boost and steering still act.
    /// </summary>
    public bool thrustEnabled {get; set;}

    public float turnForce;    
    public float boostPower = 0.0f;
    /// <summary>
    /// Seconds of boost left; Update counts it down and clears the boost once it is no longer
    /// positive.
    /// </summary>
    public float boostLifetime = 0f;
    public int boostStage = 0;

    [Range(0f, 1f)]
    public float stabilityNormal;
    /// <summary>
    /// 0 at or below maxSpeed, rising to 1 at overpowerLimit times maxSpeed.
    /// </summary>
    public float overpowerNormal;
    public float engineNormal;
    public float rotationNormal;
    private float gravityEnginePowerVelocity;    
    
    /// <summary>
    /// Set once in the constructor; Update works with its own local of the same name, so this keeps
    /// the spawn rotation.
    /// </summary>
    public Quaternion targetRotation;    
    
    /// <summary>
    /// Time.time when boost stage 1 began; later stages keep this start, so boost progress spans
    /// the whole chain.
    /// </summary>
    public float boostTime;

    public float Thrust;
    public float Steer;

    public float boostNormal;
    private float boostNormalVelocity;
    private float boostNormalSmoothing = 0.33f;
    #endregion

    #region Handling Config Variables
    /// <summary>
    /// Speed at which forward drag roughly balances base engine power: sqrt(baseEnginePower /
    /// linearDrag), e.g. sqrt(45 / 0.02) ≈ 47.4.
    /// </summary>
    public float maxSpeed;

    public float linearDrag = 0.02f; // the amount that the ship slows down without thrust
    public float lateralDrag = 0.5f;
    public float gravityStrength = 30f;
    public float baseEnginePower = 45f;
    public float accelerationPower = 20f;
    public float decelerationPower = 10f;
    public float hoverStrength = 1f;
    public float turnSpeed = 150f;
    public float stabilityDropoff = 0.5f;    
    public float overpowerLimit = 1.3f;
    /// <summary>
    /// Scales thrust and gravity directly, and drag and engine power change rates through 0.85 +
    /// 0.15 × speedMultiplier.
    /// </summary>
    public float speedMultiplier = 1f;

    /// <summary>
    /// Stage 0 level, built in ReloadConfig from level 2 with zero speed and neutral hover.
    /// </summary>
    private VehicleStats.BoostLevel boost0;
    private VehicleStats.BoostLevel boost1;
    private VehicleStats.BoostLevel boost2;
    private VehicleStats.BoostLevel boost3;
    #endregion

    private float thrust;
    private float steer;
    
    

    public TrackSurface.SurfaceInfo surfaceInfo;    
    public TrackSurface surface;
    
    private float ptsd; // pointToSurfaceDistance

    #region Public Interface
    /// <summary>
    /// maxSpeed starts from the field defaults until ReloadConfig recomputes it, and surface starts
    /// from the last control point until the first Update.
    /// </summary>
    public Engine(Racer racer) {
        this.racer = racer;
        rigidbody = racer.rigidbody;
        racerTransform = racer.cachedTransform;
        maxSpeed = Mathf.Sqrt(baseEnginePower/linearDrag);
        thrustEnabled = true;

        track = Track.Instance;
        
        targetRotation = racer.transform.rotation;
        
        surface = track.controlPoints.GetLast().surface;
    }

    /// <summary>
    /// LoadStats overwrites every stat before each owned upgrade adds its deltas, so calling this
    /// again does not stack upgrades; maxSpeed is recomputed afterwards because it depends on the
    /// upgraded drag and power.
    /// </summary>
    public void ReloadConfig() {        
        Vehicle vehicle = racer.modelController.vehicle;
        if(vehicle == null) {
            Debug.LogError("Null Vehicle!");
            return;
        }

        LoadStats(vehicle.defaultStats);
        if(racer.config.hasHandlingUpgrade) {
            ApplyUpgrade(vehicle.upgradeHandlingStats);
        }
        if(racer.config.hasAccelerationUpgrade) {
            ApplyUpgrade(vehicle.upgradeAccelerationStats);
        }
        if(racer.config.hasSpeedUpgrade) {
            ApplyUpgrade(vehicle.upgradeSpeedStats);
        }
        if(racer.config.hasBoostUpgrade) {
            ApplyUpgrade(vehicle.upgradeBoostStats);
        }

        maxSpeed = Mathf.Sqrt(baseEnginePower/linearDrag);

        // Stage 0 keeps level 2's other settings but has no speed and full hover force.
        boost0 = boost2;
        boost0.hoverForceFactor = 1f;
        boost0.speed = 0f;
    }

    /// <summary>
    /// Replaces handling stats and boost levels 1 to 3; maxSpeed, speedMultiplier, stabilityDropoff
    /// and overpowerLimit are left alone.
    /// </summary>
    public void LoadStats(VehicleStats stats) {
        linearDrag = stats.linearDrag;
        lateralDrag = stats.lateralDrag;
        gravityStrength = stats.gravityStrength;
        baseEnginePower = stats.enginePower;
        accelerationPower = stats.accelerationPower;
        decelerationPower = stats.decelerationPower;
        hoverStrength = stats.hoverStrength;
        turnSpeed = stats.turnSpeed;

        boost1 = stats.boostLevel1;
        boost2 = stats.boostLevel2;
        boost3 = stats.boostLevel3;
    }

    /// <summary>
    /// Adds an upgrade's values as deltas: baseEnginePower 45 plus 5 gives 50, and ReloadConfig
    /// then makes maxSpeed sqrt(50 / 0.02) = 50.
    /// </summary>
    public void ApplyUpgrade(VehicleStats upgrade) {
        linearDrag += upgrade.linearDrag;
        lateralDrag += upgrade.lateralDrag;
        gravityStrength += upgrade.gravityStrength;        
        baseEnginePower += upgrade.enginePower;
        accelerationPower += upgrade.accelerationPower;
        decelerationPower += upgrade.decelerationPower;
        hoverStrength += upgrade.hoverStrength;        
        turnSpeed += upgrade.turnSpeed;

        boost1 = boost1.Upgrade(upgrade.boostLevel1);
        boost2 = boost2.Upgrade(upgrade.boostLevel2);
        boost3 = boost3.Upgrade(upgrade.boostLevel3);
    }

    /// <summary>
    /// Ratchets stability upward: the clamped value replaces stabilityNormal only if larger.
    /// </summary>
    public void SetStability(float value) {
        value = Mathf.Clamp01(value);
        if(value > stabilityNormal) {
            stabilityNormal = value;
        }
    }

    public void Update(TrackPointInfo currentPoint, float deltaTime) {
        // Scaling by the racer's own timeScale slows every rate and integration below for that
        // racer alone.
        deltaTime *= racer.timeScale;
        TrackControlPoint controlPoint = track.controlPoints[currentPoint.index];
        Vector3 racerPosition = racerTransform.position;
        

        surface = controlPoint.Surface;

        surfaceInfo = surface.GetSurfaceInfo(currentPoint, racerPosition, racer.hoverHeight);        

        Vector3 accelerationForce = Vector3.zero;

        // velocity
        Vector3 velocity = rigidbody.velocity;

        Vector3 forwardDirection = currentPoint.forward;
        // With Unity's Cross, forward × up points left, so sideDirection is the track's left.
        Vector3 sideDirection = Vector3.Cross(forwardDirection, surfaceInfo.normal);

        float sqrMagnitude = velocity.sqrMagnitude;
        float magnitude = Mathf.Sqrt(sqrMagnitude);
        // Dividing by at least float.Epsilon leaves a stationary racer with a zero vector instead
        // of dividing by zero.
        Vector3 normalizedVelocity = velocity/Mathf.Max(magnitude, float.Epsilon);

        Vector3 forwardVelocity = Vector3.Project(velocity, forwardDirection);
        Vector3 sideVelocity = Vector3.Project(velocity, sideDirection);
        Vector3 normalizedForwardVelocity = Vector3.Project(normalizedVelocity, forwardDirection);
        Vector3 normalizedSideVelocity = Vector3.Project(normalizedVelocity, sideDirection);
        
        // stability
        stabilityNormal -= deltaTime * stabilityDropoff;
        
        // gravity        
        float normalDot = Vector3.Dot(Vector3.down, normalizedVelocity);
        // normalDot is 1 moving straight down and -1 straight up, so this force adds speed
        // downhill and removes it uphill.
        Vector3 gravityForce = normalizedVelocity * normalDot * gravityStrength;
        // Eases over about 0.5 s toward base power ±10% by slope: with base 45, straight down
        // gives 49.5 and straight up 40.5.
        maxEnginePower = Mathf.SmoothDamp(maxEnginePower, baseEnginePower + baseEnginePower * normalDot * 0.1f, ref gravityEnginePowerVelocity, 0.5f);
        
        // apply forces
        Vector3 dragForceForward = (-normalizedForwardVelocity * forwardVelocity.sqrMagnitude * linearDrag);
        // Drag opposes the velocity along each track axis and grows with that axis's squared
        // speed, so it dominates at high speed.
        Vector3 dragForceSide = (-normalizedSideVelocity * sideVelocity.sqrMagnitude * lateralDrag);        

        //drag reduction based on speed
        float speedDragMultiplier = speedMultiplier*0.15f + 0.85f;

        // engineNormal here still holds the previous Update's value, since it is recomputed near
        // the end.
        if(thrustEnabled) {
            accelerationForce += gravityForce * speedMultiplier * engineNormal;
        }
        // speedDragMultiplier is 1 at speedMultiplier 1, 0.85 at 0 and 1.15 at 2; it also scales
        // engine power gain and loss below.
        accelerationForce += dragForceForward * speedDragMultiplier;
        accelerationForce += dragForceSide * speedDragMultiplier;

        if(racer.isPlayer) {
            Debug.DrawLine(racerPosition, racerPosition - surfaceInfo.normal * surfaceInfo.distance, Color.red, 4f);
            Debug.DrawLine(racerPosition, currentPoint.position, Color.blue, 4f);
            Debug.DrawLine(currentPoint.position, currentPoint.position + currentPoint.up * 4f, Color.yellow, 4f);
        }

        // hybrid track hugging code
        rotationNormal = currentPoint.GetRotation(surfaceInfo.normal);
        Quaternion lookRotation = Quaternion.LookRotation(currentPoint.forward, surfaceInfo.normal);
        // Each step turns only part of the way toward facing track forward with the surface normal
        // as up; the fraction grows with deltaTime, alignmentSmoothing and the surface's
        // rotationFactor.
        Quaternion targetRotation = Quaternion.Slerp(racerTransform.rotation, lookRotation, deltaTime * racer.alignmentSmoothing * surface.rotationFactor.Evaluate(currentPoint.time));
        // For unit vectors each cross product points along the needed rotation axis with length
        // equal to the sine of the angle, so the sum approximates the rotation still to do.
        Vector3 newAngularVelocity = (Vector3.Cross(racerTransform.forward, (targetRotation * Vector3.forward)) + Vector3.Cross(racerTransform.up, (targetRotation * Vector3.up)));        
        // Dividing by deltaTime turns that rotation into a rate that covers it in one step; the
        // 0.9 damps it slightly.
        rigidbody.angularVelocity = newAngularVelocity / deltaTime * 0.9f;

        // Power decays first, floored at 0, then gains with thrust up to maxEnginePower: with
        // decelerationPower 10, accelerationPower 20, multiplier 1 and full thrust it rises 10 per
        // second, and with no thrust it falls 10 per second.
        enginePower = Mathf.Max(0, enginePower - decelerationPower * speedDragMultiplier * deltaTime);
        enginePower = Mathf.Min(maxEnginePower, enginePower + (thrust * accelerationPower * speedDragMultiplier * deltaTime));

        if(thrustEnabled) {            
            Vector3 addedForward = forwardDirection * enginePower;

            float engineForceMod = racer.thrustAltitudeCurve.Evaluate(surfaceInfo.distance);
            addedForward *= engineForceMod;            

            accelerationForce += addedForward * speedMultiplier * (1 - shockPower);            
        }


        float engineHover = 1f;
        boostLifetime -= deltaTime;
        if(boostLifetime > float.Epsilon) { // apply boost
            // Boost progress from 0 to 1 is elapsed / (elapsed + remaining), with elapsed in
            // unscaled Time.time; raising to stage 2 two seconds in with a 3 s duration gives 2 /
            // (2 + 3) = 0.4.
            float currentTime = Time.time - boostTime;
            float end = Mathf.Max(float.Epsilon, currentTime + boostLifetime);
            float normalBoostTime = currentTime / end;

            switch (boostStage)
            {
                // Stage 0 with time left simply cancels the boost.
                case 0:
                    boostPower = 0;
                    engineHover = 1f;
                    boostLifetime = 0;
                    break;
                case 1:
                    boostPower = boost1.speed;
                    engineHover = boost1.hoverForceFactor;
                    racer.fxController.SetBoostTime(normalBoostTime);
                    break;
                case 2:
                    boostPower = boost2.speed;
                    engineHover = boost2.hoverForceFactor;
                    racer.fxController.SetBoostTime(normalBoostTime);
                    break;
                case 3:
                    boostPower = boost3.speed;
                    engineHover = boost3.hoverForceFactor;
                    racer.fxController.SetBoostTime(normalBoostTime);
                    break;
            }

            accelerationForce += forwardDirection * boostPower;            
        } else { // remove boost
            // Runs every Update while not boosting, resetting the state and hiding the boost
            // effect.
            boostPower = 0;
            boostLifetime = 0;
            boostStage = 0;
            racer.fxController.HideBoost();
        }
        // Boost speed relative to level 3: a level speed of 10 with level 3 at 40 gives 0.25, and
        // level 3 gives 1.
        float normalIntensity = 0f;
        if(boostPower > 0) {
            normalIntensity = boostPower/boost3.speed;
        }
        boostNormal = Mathf.SmoothDamp(boostNormal, normalIntensity, ref boostNormalVelocity, boostNormalSmoothing);

        // Hover spring pushes along the surface normal by hoverPowerCurve at the current height,
        // minus the velocity along the normal scaled by hoverDampingCurve so bouncing dies out;
        // boost levels change it through engineHover.
        float magnitudeForce = racer.hoverPowerCurve.Evaluate(surfaceInfo.distance) * hoverStrength;
        Vector3 hoverForce = (surfaceInfo.normal * magnitudeForce) - Vector3.Project(velocity, surfaceInfo.normal) * racer.hoverDampingCurve.Evaluate(surfaceInfo.distance);
        accelerationForce += hoverForce * engineHover * surface.hoverFactor.Evaluate(currentPoint.time);

        // Steering
        turnForce = Mathf.Lerp(0.25f, 1f, (magnitude / maxSpeed));
        // turnForce goes from 0.25 at rest to 1 at maxSpeed (Lerp clamps there), e.g. 0.625 at
        // half speed; positive steer pushes right, plus a pull into the surface that grows with
        // |steer| and shrinks with larger GetSize values.
        Vector3 newDir = -sideDirection * steer - surfaceInfo.normal * (0.5f / surface.GetSize(currentPoint.time)) * Mathf.Abs(steer);
        accelerationForce += newDir * turnSpeed * racer.steerAltitudeCurve.Evaluate(surfaceInfo.distance) * turnForce * surface.steerFactor.Evaluate(currentPoint.time);

        // Acceleration is added straight to velocity, independent of rigidbody mass.
        rigidbody.velocity += accelerationForce * deltaTime;


        // clamp
        float newMagnitude = rigidbody.velocity.magnitude;        
        // Hard cap at three times maxSpeed, about 142 with maxSpeed 47.4.
        if(newMagnitude > maxSpeed * 3f) {
            rigidbody.velocity = rigidbody.velocity/newMagnitude * maxSpeed * 3f;
            newMagnitude = maxSpeed * 3f;
        }
        racer.CurrentSpeed = rigidbody.velocity.magnitude;
        
        // On a solid surface a negative distance means the racer is below it, so it is moved back
        // out along the normal by that amount.
        if(surface.IsSolid && surfaceInfo.distance < 0) {
            racerTransform.position -= surfaceInfo.normal * surfaceInfo.distance;
        }

        if(maxSpeed > 0) {
            // Uses the speed from before this step's velocity change; with overpowerLimit 1.3,
            // 1.15 times maxSpeed gives 0.15 / 0.3 = 0.5, reaching 1 at 1.3.
            engineNormal = magnitude/maxSpeed;
            if(engineNormal > 1.0f && overpowerLimit > 1.0f) {
                overpowerNormal = Mathf.Clamp01((engineNormal - 1.0f)/(overpowerLimit - 1.0f));
            } else {
                overpowerNormal = 0.0f;
            }
        }

        if(enableOverpowerTest) {
            overpowerNormal = testOverpower;
        }
        // The earlier stability decay is unclamped; this lifts it back to at least the clamped
        // boostNormal, so it ends each Update at 0 or above.
        SetStability(boostNormal);
    }

    /// <summary>
    /// Each call steps the boost up one stage, capped at 3, and restarts the remaining time at that
    /// stage's duration; the start time is kept from stage 1.
    /// </summary>
    public void SetBoost(float time) {
        boostStage++;
        if(boostStage > 3) {
            boostStage = 3;
        }
        if(boostStage == 1) {
            boostTime = Time.time;
        }
        VehicleStats.BoostLevel boost = GetBoost(boostStage);
        boostLifetime = boost.duration;
        
        racer.fxController.ShowBoost();
        racer.audioController.SetBoostLevel(boostStage, boostLifetime);
        racer.fxController.SetBoostColor(boost.fxColor);

        // The boost sound plays only for the player's racer, while effects and audio level follow
        // every call.
        if(racer.isPlayer) {
            AudioManager.Instance.PlaySoundGroup(AudioManager.SoundGroup.fx_boost);
        }        
    }

    /// <summary>
    /// Any level outside 0 to 3 falls back to stage 0.
    /// </summary>
    public VehicleStats.BoostLevel GetBoost(int level) {
        switch(level) {
            case 0:
                return boost0;
            case 1:
                return boost1;
            case 2:
                return boost2;
            case 3:
                return boost3;
            default:
                return boost0;
        }
    }

    public void SetInput(float thrust, float steer) {
        this.thrust = thrust;
        this.steer = steer;
    }
    #endregion
}
