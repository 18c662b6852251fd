// Stand-in for Pushwoosh's Android component: there is no push service here, so its events come only from a test's call.
using System;
using UnityEngine;

public class PushNotificationsAndroid : MonoBehaviour
{
	public event Action<string> onRegistationSuccess;
	public event Action<string> onRegistationFailed;
	public event Action<string> onPushReceived;

	// Only tests call the members below.

	public void TestRegistrationSucceeded(string token)
	{
		if (onRegistationSuccess != null) onRegistationSuccess(token);
	}

	public void TestRegistrationFailed(string error)
	{
		if (onRegistationFailed != null) onRegistationFailed(error);
	}

	public void TestPushReceived(string payload)
	{
		if (onPushReceived != null) onPushReceived(payload);
	}
}
