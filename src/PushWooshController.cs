/*
 * Writes push notification registration results and received payloads to the Unity log by
 * subscribing handlers to the three events of a PushNotificationsAndroid component on the same
 * GameObject. Awake binds and OnDestroy unbinds the same handlers, so the subscriptions last
 * exactly as long as this component. Each handler only logs: success and payloads go to Debug.Log,
 * failures to Debug.LogError.
 */
using UnityEngine;

public class PushWooshController : MonoBehaviour
{
    public delegate void OnPushReceivedHandler(string payload);
    public delegate void OnPushRegistrationFailed(string error);
    public delegate void OnPushRegistrationSuccessfulHandler(string token);

    /// <summary>
    /// Needs a PushNotificationsAndroid on this GameObject; otherwise GetComponent returns null and
    /// the subscription throws.
    /// </summary>
    void BindEvents()
    {
        GetComponent<PushNotificationsAndroid>().onPushReceived += PushWooshController_onPushReceived;
        GetComponent<PushNotificationsAndroid>().onRegistationFailed += PushWooshController_onRegistationFailed;
        GetComponent<PushNotificationsAndroid>().onRegistationSuccess += PushWooshController_onRegistationSuccess;
    }

    /// <summary>
    /// Removes the very handlers BindEvents added, so the Android component keeps no reference to a
    /// destroyed controller.
    /// </summary>
    void UnbindEvents()
    {
        GetComponent<PushNotificationsAndroid>().onPushReceived -= PushWooshController_onPushReceived;
        GetComponent<PushNotificationsAndroid>().onRegistationFailed -= PushWooshController_onRegistationFailed;
        GetComponent<PushNotificationsAndroid>().onRegistationSuccess -= PushWooshController_onRegistationSuccess;
    }

    void PushWooshController_onRegistationSuccess(string token)
    {
        Debug.Log("Registration successful with token " + token);
    }

    void PushWooshController_onRegistationFailed(string error)
    {
        Debug.LogError("Registration failed with error " + error);
    }

    void PushWooshController_onPushReceived(string payload)
    {
        Debug.Log("Push received");
        Debug.Log(payload);
    }

    private void Awake()
    {
        BindEvents();
    }

    private void OnDestroy()
    {
        UnbindEvents();
    }
}
