/*
 * Checks that a remote config read made before the controller exists returns the caller's default
 * and logs an error naming the key. Once the components exist, values that were set come back for
 * int and string keys.
 */
using UnityEngine;

// Remote config values read through the RpsData component.
public class RemoteConfigTests
{
	public RemoteConfigTests() { Host.Reset(); }

	[Fact]
	public void GetReturnsRemoteValueElseDefaultAndLogsBeforeInit()
	{
		Assert.Equal(3, RemoteConfigController.Get("laps", 3));
		Assert.Contains(Host.Log, l => l.StartsWith("Error: Attempt to access remote config 'laps'"));

		var go = new GameObject("RemoteConfig");
		RpsData data = go.AddComponent<RpsData>();
		go.AddComponent<RemoteConfigController>();
		data.TestSetVariable("laps", 5);
		data.TestSetVariable("title", "Spring");

		Assert.Equal(5, RemoteConfigController.Get("laps", 3));
		Assert.Equal("Spring", RemoteConfigController.Get("title", "none"));
		// Speed was never set, so its 1.5 default is returned.
		Assert.Equal(1.5f, RemoteConfigController.Get("speed", 1.5f));
		Assert.Empty(Host.Exceptions);
	}
}
