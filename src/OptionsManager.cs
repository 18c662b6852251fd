/*
 * Stores player options in Unity PlayerPrefs, each under its own string key. Every getter returns
 * a fixed default while its key is absent. Every setter for control mode, camera mode, tilt
 * sensitivity, music, sound effects and reminders first reads the current value through its
 * getter. It writes and raises its change event only when the new value differs. Boolean options
 * share one helper pair that stores them as integers 1 and 0. The Facebook and Twitter options are
 * not stored here: they read and drive the connection state of the two controllers' instances.
 */
using UnityEngine;
using System;

public static class OptionsManager {
    public delegate void OnControlModeChangedHandler(ControlMode mode);
    public static event OnControlModeChangedHandler OnControlModeChange;
    public delegate void OnCameraModeChangedHandler(CameraTarget.Mode mode);
    public static event OnCameraModeChangedHandler OnCameraModeChanged;
    public delegate void OnTiltSensativityChangedHandler(float value);
    public static event OnTiltSensativityChangedHandler OnTiltSensativityChanged;

    /// <summary>
    /// One handler type serves the three on/off options, and each passes the new value.
    /// </summary>
    public delegate void OnOptionChangedHandler(bool isEnabled);
    public static event OnOptionChangedHandler OnRemindersChanged;
    public static event OnOptionChangedHandler OnMusicChanged;
    public static event OnOptionChangedHandler OnSoundFXChanged;

    public static readonly bool LanguageSupportEnabled = true;


    private static readonly ControlMode DefaultControlMode = ControlMode.Tap;
    private static readonly string OPTION_CONTROL_MODE = "OPTIONS_CONTROL_MODE";

    private static readonly string LANGUAGE = "ACTIVE_LANGUAGE";

    private static readonly CameraTarget.Mode DefaultCameraMode = CameraTarget.Mode.ChaseFar;
    private static readonly string OPTION_CAMERA_MODE = "OPTIONS_CAMERA_MODE";

    private static readonly float DefaultTiltSensativity = 1.0f;
    private static readonly string OPTIONS_TILT_SENSITIVITY = "OPTIONS_TILT_SENSITIVITY";

    private static readonly string OPTION_SOUND_FX = "OPTIONS_SOUNDS_FX";
    private static readonly string OPTION_MUSIC = "OPTIONS_MUSIC";
    private static readonly string OPTION_REMINDERS = "OPTIONS_REMINDERS";

    static OptionsManager() {
        BindEvents();
    }

    private static void BindEvents() {
    }

    /// <summary>
    /// The old value comes from GetControlMode, which falls back to the default. So setting Tap
    /// before anything is stored writes nothing and fires no event, and the key stays absent.
    /// </summary>
    public static void SetControlMode(ControlMode mode) {
        Debug.Log("Setting control mode to " + mode);
        ControlMode oldMode = GetControlMode();
        if (oldMode != mode) {
            PlayerPrefs.SetInt(OPTION_CONTROL_MODE, (int)mode);
            if (OnControlModeChange != null) {
                OnControlModeChange(mode);
            }
        }
    }

    public static ControlMode GetControlMode() {
        if (PlayerPrefs.HasKey(OPTION_CONTROL_MODE)) {
            return (ControlMode)PlayerPrefs.GetInt(OPTION_CONTROL_MODE);
        }
        return DefaultControlMode;
    }

    public static float GetTiltSensativity() {
        if (PlayerPrefs.HasKey(OPTIONS_TILT_SENSITIVITY)) {
            return PlayerPrefs.GetFloat(OPTIONS_TILT_SENSITIVITY);
        }
        return DefaultTiltSensativity;
    }

    public static void SetTiltSensativity(float value) {
        // Floats are compared exactly, so any change at all is stored and announced.
        if (GetTiltSensativity() != value) {
            PlayerPrefs.SetFloat(OPTIONS_TILT_SENSITIVITY, value);
            if (OnTiltSensativityChanged != null) {
                OnTiltSensativityChanged(value);
            }
        }
    }

    public static void SetCameraMode(CameraTarget.Mode mode) {
        Debug.Log("Setting Camera mode to " + mode);
        CameraTarget.Mode oldMode = GetCameraMode();
        if (oldMode != mode) {
            PlayerPrefs.SetInt(OPTION_CAMERA_MODE, (int)mode);
            if (OnCameraModeChanged != null) {
                OnCameraModeChanged(mode);
            }
        }
    }

    public static CameraTarget.Mode GetCameraMode() {
        if (PlayerPrefs.HasKey(OPTION_CAMERA_MODE)) {
            return (CameraTarget.Mode)PlayerPrefs.GetInt(OPTION_CAMERA_MODE);
        }
        return DefaultCameraMode;
    }

    /// <summary>
    /// Rotates ChaseFar to ChaseClose to Cockpit and back to ChaseFar. Any other stored mode resets
    /// to ChaseFar, and SetCameraMode only fires the event if that differs from the current mode.
    /// </summary>
    public static void CycleCameraMode() {
        switch (GetCameraMode()) {
            case CameraTarget.Mode.ChaseClose:
                SetCameraMode(CameraTarget.Mode.Cockpit);
                break;
            case CameraTarget.Mode.ChaseFar:
                SetCameraMode(CameraTarget.Mode.ChaseClose);
                break;
            case CameraTarget.Mode.Cockpit:
                SetCameraMode(CameraTarget.Mode.ChaseFar);
                break;
            default:
                SetCameraMode(CameraTarget.Mode.ChaseFar);
                break;
        }
    }

    /// <summary>
    /// Music, sound effects and reminders all default to on until a value is first written.
    /// </summary>
    public static bool GetMusic() {
        return GetOption(OPTION_MUSIC, true);
    }

    public static void SetMusic(bool value) {
        bool oldValue = GetMusic();
        if (oldValue != value) {
            SetOption(OPTION_MUSIC, value);
            if (OnMusicChanged != null) {
                OnMusicChanged(value);
            }
        }
    }

    public static bool GetSoundFX() {
        return GetOption(OPTION_SOUND_FX, true);
    }

    public static void SetSoundFX(bool value) {
        bool oldValue = GetSoundFX();
        if (oldValue != value) {
            SetOption(OPTION_SOUND_FX, value);
            if (OnSoundFXChanged != null) {
                OnSoundFXChanged(value);
            }
        }
    }

    public static bool GetFacebookConnected() {
        return FacebookController.Instance.isConnected;
    }

    /// <summary>
    /// The optional callback is handed straight to the controller's Login or Logout. Nothing is
    /// written to PlayerPrefs, and no event is raised here.
    /// </summary>
    public static void SetFacebookConnected(bool value, Action<bool> callback = null) {
        if (!value) {
            FacebookController.Instance.Logout(callback);
        } else {
            FacebookController.Instance.Login(callback);
        }
    }

    public static bool GetTwitterConnected() {
        return TwitterController.Instance.isConnected;
    }

    public static void SetTwitterConnected(bool value, Action<bool> callback = null) {
        if (!value) {
            TwitterController.Instance.Logout(callback);
        } else {
            TwitterController.Instance.Login(callback);
        }
    }

    public static bool GetReminders() {
        return GetOption(OPTION_REMINDERS, true);
    }

    public static void SetReminders(bool value) {
        bool oldValue = GetReminders();
        if (oldValue != value) {
            SetOption(OPTION_REMINDERS, value);
            if (OnRemindersChanged != null) {
                OnRemindersChanged(value);
            }
        }
    }


    //~~~~Languages
    public static void SetLanguage(string languageKey) {
        // While language support is off, writes are ignored and GetLanguage returns
        // LanguageId.English.
        if (LanguageSupportEnabled) {
            PlayerPrefs.SetString(LANGUAGE, languageKey);
        }
    }

    /// <summary>
    /// With support on, a stored key wins. Otherwise LanguageKeys supplies the default, and that
    /// default is not written back.
    /// </summary>
    public static string GetLanguage() {
        if (!LanguageSupportEnabled) {
            return LanguageId.English;
        }
        return PlayerPrefs.HasKey(LANGUAGE) ? PlayerPrefs.GetString(LANGUAGE) : LanguageKeys.GetDefaultLanguage();
    }

    private static bool GetOption(string key, bool defaultValue) {
        if (!PlayerPrefs.HasKey(key)) {
            return defaultValue;
        }
        else {
            // Any non-zero stored integer reads as true, though SetOption only ever writes 1 or 0.
            return PlayerPrefs.GetInt(key) != 0;
        }
    }

    private static void SetOption(string key, bool value) {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
