/*
 * Exposes events for a received push and for registration success or failure, typed by the
 * delegates declared in PushWooshController.
 */
using UnityEngine;


public class PushNotificationsIOS : MonoBehaviour
{
    public event PushWooshController.OnPushReceivedHandler onPushReceived;
    public event PushWooshController.OnPushRegistrationSuccessfulHandler onRegistationSuccess;
    public event PushWooshController.OnPushRegistrationFailed onRegistationFailed;

}
