/*
 * Persists music, sound and control-type settings in PlayerPrefs through static properties that
 * need no instance. Booleans are stored as ints, 1 for true and 0 for false, and a missing key
 * reads as false. A missing control type reads as ControlType.CLASSIC. Setters only call
 * PlayerPrefs.SetInt. Awake separately sets a global shader float.
 */
using UnityEngine;

public class SettingsController : MonoBehaviour
{
    public static bool enableMusic
    {
        get
        {
            return GetBool("SETTINGS_ENABLE_MUSIC");
        }
        set
        {
            SetBool("SETTINGS_ENABLE_MUSIC", value);
        }
    }

    public static bool enableSound
    {
        get
        {
            return GetBool("SETTINGS_ENABLE_SOUND");
        }
        set
        {
            SetBool("SETTINGS_ENABLE_SOUND", value);
        }
    }


    
    public static ControlType controlType
    {
        get
        {
            int? stored = GetInt("SETTINGS_CONTROL_TYPE");
            
            // A null result means the key was never set; otherwise the stored int is cast back to
            // the enum, so ControlType's numeric values are the saved format.
            return stored == null ? ControlType.CLASSIC : (ControlType) stored.Value;
        }
        set
        {
            SetInt("SETTINGS_CONTROL_TYPE", (int) value);
        }
    }

    private static bool GetBool(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // Any stored value other than 1 reads as false.
            return PlayerPrefs.GetInt(key) == 1;
        }
        return false;
    }

    private static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    /// <summary>
    /// Returns null instead of PlayerPrefs' default of 0, so callers can tell "unset" from a stored
    /// 0.
    /// </summary>
    private static int? GetInt(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        return null;
    }

    private static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }


    void Awake()
    {
        Shader.SetGlobalFloat("_GlobalMipBias", -1);
    }
}
