/*
 * Offers static, typed lookups of remote configuration values through a single registered instance
 * that holds the RpsData component from its own GameObject. The first instance to run Awake
 * registers itself. Each Get overload returns the caller's default and logs an error when no
 * instance or RpsData is present. Otherwise it forwards the key and default to
 * RpsData.GetUpdatedVariable.
 */
using UnityEngine;


public class RemoteConfigController : MonoBehaviour
{
    public static RemoteConfigController Instance { get; private set; }
    private RpsData rpsData;

    void Awake()
    {
        // A later instance returns here without caching RpsData or registering, so lookups keep
        // using the first instance.
        if (Instance != null)
            return;

        rpsData = GetComponent<RpsData>();
        Instance = this;
    }

    void OnDestroy()
    {
        // Only the registered instance clears the static, so destroying a duplicate leaves lookups
        // working.
        if (Instance == this)
            Instance = null;
    }

    /// <summary>
    /// Callers must pass a default, because it is returned unchanged whenever config is not ready.
    /// </summary>
    public static float Get(string key, float defaultValue)
    {
        if (Instance == null || Instance.rpsData == null)
        {
            Debug.LogError("Attempt to access remote config '" + key + "' before it has been initalised.");
            return defaultValue;
        }

        return Instance.rpsData.GetUpdatedVariable(key, defaultValue);
    }

    public static int Get(string key, int defaultValue)
    {
        if (Instance == null || Instance.rpsData == null)
        {
            Debug.LogError("Attempt to access remote config '" + key + "' before it has been initalised.");
            return defaultValue;
        }

        return Instance.rpsData.GetUpdatedVariable(key, defaultValue);
    }

    public static string Get(string key, string defaultValue)
    {
        if (Instance == null || Instance.rpsData == null)
        {
            Debug.LogError("Attempt to access remote config '" + key + "' before it has been initalised.");
            return defaultValue;
        }

        return Instance.rpsData.GetUpdatedVariable(key, defaultValue);
    }

    // Use this for initialization
    void Start()
    {

    }
}
