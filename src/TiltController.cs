/*
 * Turns device tilt into a steering value clamped to [-1, 1], read statically through value. Awake
 * chooses gyroscope gravity when the device supports a gyroscope and accelerometer events
 * otherwise. It then applies the current control mode and sensitivity from OptionsManager and
 * subscribes for later changes. Update smooths the chosen x-axis reading with SmoothDamp,
 * multiplies it by tiltSensativity and clamps it, writing 0 while disabled.
 */
using UnityEngine;

public class TiltController : MonoBehaviour
{
    /// <summary>
    /// Static and set once by the registered instance's Awake; isEnabled reads it to decide whether
    /// to toggle the gyro.
    /// </summary>
    private static TiltControlMode mode;

    public enum TiltControlMode
    {
        Acceleration = 0,
        Gyroscope = 1
    }

    static TiltController Instance { get; set; }

    /// <summary>
    /// Multiplies the raw tilt: the tilt sensitivity option with the sign of the default -1, which
    /// flips the tilt before clamping.
    /// </summary>
    public float tiltSensativity = -1;

    public float currentValue;
    public float accelerationSmoothing = 0.2f;

    private Gyroscope gyro;

    public float gyroSmoothing = 0.1f;
    private float gyroSmoothingVelocity;
    private float currentGyro;

    private float accelerationSmoothingVelocity;
    private float currentAcceleration;

    private bool _isEnabled = false;

    /// <summary>
    /// Reads false and ignores writes (logging an error) when no instance is registered.
    /// </summary>
    public static bool enabled
    {
        get
        {
            if (Instance == null)
                return false;

            return Instance.isEnabled;
        }

        set
        {
            if (Instance == null)
            {
                Debug.LogError("TiltController has not been created");
                return;
            }

            Instance.isEnabled = value;
        }
    }

    public static float value
    {
        get
        {
            if (Instance == null)
                return 0;

            if (!enabled)
                return 0;

            return Instance.currentValue;
        }
    }

    public bool isEnabled
    {
        get
        {
            return _isEnabled;
        }

        set
        {
            _isEnabled = value;

            // In gyroscope mode Unity's gyro is switched on and off with tilt control.
            if (mode == TiltControlMode.Gyroscope)
                Input.gyro.enabled = _isEnabled;
        }
    }

    void OnDestroy()
    {
        if (Instance != this)
            return;

        Instance = null;
        OptionsManager.OnControlModeChange -= OnControlModeChange;
        OptionsManager.OnTiltSensativityChanged -= OnTiltSensativityChanged;
    }

    /// <summary>
    /// Tilt steers only in the Tilt control mode.
    /// </summary>
    void OnControlModeChange(ControlMode controlMode)
    {
        isEnabled = controlMode == ControlMode.Tilt;
    }

    /// <summary>
    /// Stores the option negated. Example: option 2 gives -2, so an x reading of 0.3 becomes -0.6
    /// before clamping.
    /// </summary>
    void OnTiltSensativityChanged(float sensativity)
    {
        tiltSensativity = -sensativity;
    }

    void Awake()
    {
        if (Instance != null)
            return;

        Instance = this;

        mode = SystemInfo.supportsGyroscope ? TiltControlMode.Gyroscope : TiltControlMode.Acceleration;

        if (mode == TiltControlMode.Gyroscope)
            gyro = Input.gyro;

        // Current options are applied before subscribing, so the state is correct from the first
        // Update.
        OnControlModeChange(OptionsManager.GetControlMode());
        OnTiltSensativityChanged(OptionsManager.GetTiltSensativity());
        OptionsManager.OnControlModeChange += OnControlModeChange;
        OptionsManager.OnTiltSensativityChanged += OnTiltSensativityChanged;
    }

    void Update()
    {
        if (!isEnabled)
        {
            currentValue = 0;
            return;
        }

        switch (mode)
        {
            case TiltControlMode.Acceleration:
                float acceleration = 0;
                float time = 0;
                // With no events this frame the target stays 0, so the smoothed value eases back
                // toward 0.
                if (Input.accelerationEventCount > 0)
                {
                    foreach (AccelerationEvent accEvent in Input.accelerationEvents)
                    {
                        // Weighting each x reading by its deltaTime and dividing by the total
                        // gives a time-weighted mean. Example: 0.2 over 0.01 s and 0.4 over 0.03 s
                        // give (0.002 + 0.012) / 0.04 = 0.35.
                        acceleration += accEvent.acceleration.x * accEvent.deltaTime;
                        time += accEvent.deltaTime;
                    }
                    if (time > 0)
                        acceleration /= time;
                }

                currentAcceleration = Mathf.SmoothDamp(currentAcceleration, acceleration, ref accelerationSmoothingVelocity, accelerationSmoothing);

                currentValue = Mathf.Clamp(
                    currentAcceleration * tiltSensativity, -1, 1
                    );
               
                
                break;

            case TiltControlMode.Gyroscope:
                // Uses the x component of gravity from the gyroscope.
                float gyroX = gyro.gravity.x;

                currentGyro = Mathf.SmoothDamp(currentGyro, gyroX, ref gyroSmoothingVelocity, gyroSmoothing);

                // Example: a smoothed 0.6 with sensitivity -2 gives -1.2, which clamps to -1.
                currentValue = Mathf.Clamp(
                    currentGyro * tiltSensativity, -1, 1
                    );
                break;
        }
    }
}
