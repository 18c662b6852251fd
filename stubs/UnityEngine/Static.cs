// Stand-in for the Unity engine: the static services (Time, Debug, PlayerPrefs, Application, Screen, Input, SystemInfo) of a headless device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	// Host.Step sets the clock: time is constant within a frame; inside FixedUpdate it is the fixed step's.
	public static class Time
	{
		internal static double timeD, realTime;
		internal static float delta, smoothDelta, unscaledDelta;

		// Scales time, deltaTime and with them the fixed steps and WaitForSeconds; 0 pauses them. 1 after a Reset.
		public static float timeScale { get; set; } = 1f;

		public static float time { get { return (float)timeD; } }

		public static float deltaTime { get { return delta; } }

		public static float smoothDeltaTime { get { return smoothDelta; } }

		// The frame's time before timeScale, as UI tweens use it.
		public static float unscaledDeltaTime { get { return unscaledDelta; } }

		// The unscaled time the host has stepped since the last Reset.
		public static float realtimeSinceStartup { get { return (float)realTime; } }

		internal static void Clear()
		{
			timeD = realTime = 0;
			delta = smoothDelta = unscaledDelta = 0;
			timeScale = 1f;
		}
	}

	// Messages go to Host.Log and, while Host.LogToConsole is true, to the console. Lines are not drawn.
	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Write("Log", message);
		}

		public static void LogWarning(object message)
		{
			Host.Write("Warning", message);
		}

		public static void LogError(object message)
		{
			Host.Write("Error", message);
		}

		// There is no scene view in a headless host, so debug lines have nowhere to be drawn.
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
		{
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
		{
		}
	}

	// Kept in memory; Save writes them to a file under Application.persistentDataPath, read back on first use.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static bool loaded;

		internal static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		public static bool HasKey(string key)
		{
			return Values().ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values().TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
		}

		public static float GetFloat(string key)
		{
			object v;
			return Values().TryGetValue(key, out v) && v is float ? (float)v : 0f;
		}

		public static void SetFloat(string key, float value)
		{
			Values()[key] = value;
		}

		public static string GetString(string key)
		{
			object v;
			return Values().TryGetValue(key, out v) && v is string ? (string)v : "";
		}

		public static void SetString(string key, string value)
		{
			Values()[key] = value ?? "";
		}

		// One line per key: type, key and value, with key and value escaped.
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (var pair in Values())
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string text = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Uri.EscapeDataString(pair.Key)).Append('\t').Append(Uri.EscapeDataString(text)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString());
		}

		static Dictionary<string, object> Values()
		{
			if (loaded) return values;
			loaded = true;
			if (!File.Exists(FilePath)) return values;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Uri.UnescapeDataString(parts[1]), text = Uri.UnescapeDataString(parts[2]);
				if (parts[0] == "i") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
				else if (parts[0] == "f") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
				else values[key] = text;
			}
			return values;
		}

		// Forgets the values in memory; the next use reads the saved file again.
		internal static void Unload()
		{
			values.Clear();
			loaded = false;
		}
	}

	public static class Application
	{
		internal static NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		// Recorded in Host.OpenedURLs.
		public static void OpenURL(string url)
		{
			Host.OpenedURLs.Add(url);
		}

		// A writable folder under the system temp folder that outlives the process.
		public static string persistentDataPath
		{
			get
			{
				string path = Path.Combine(Path.GetTempPath(), "unity-host", "persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		// Reachable unless Host.SetInternetReachability says otherwise.
		public static NetworkReachability internetReachability { get { return reachability; } }

		// Clears the scene as Host.LoadScene does, then builds the scene registered under that name (Host.Scenes).
		public static void LoadLevel(string name)
		{
			Action build;
			if (!Host.Scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered with the host.");
				return;
			}
			Host.LoadScene();
			build();
		}
	}

	// 1280 x 720 until Screen.SetResolution.
	public static class Screen
	{
		static int w = 1280, h = 720;

		public static int width { get { return w; } }

		public static int height { get { return h; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			w = width;
			h = height;
		}
	}

	public class Gyroscope
	{
		internal Vector3 gravityValue;

		public bool enabled { get; set; }

		public Vector3 gravity { get { return gravityValue; } }
	}

	public struct AccelerationEvent
	{
		readonly Vector3 value;
		readonly float delta;

		// Host-only: tests make events for Input.SetAccelerationEvents.
		public AccelerationEvent(Vector3 acceleration, float deltaTime)
		{
			value = acceleration;
			delta = deltaTime;
		}

		public Vector3 acceleration { get { return value; } }

		public float deltaTime { get { return delta; } }
	}

	public struct Touch
	{
		readonly Vector2 point;

		// Host-only: made by Input.SetTouches.
		internal Touch(Vector2 position)
		{
			point = position;
		}

		// Screen pixels from the bottom left.
		public Vector2 position { get { return point; } }
	}

	// The device has no sensors until a test sets them with the host-only setters below.
	public static class Input
	{
		static readonly Gyroscope gyroscope = new Gyroscope();
		static AccelerationEvent[] events = new AccelerationEvent[0];
		static Vector2[] touches = new Vector2[0];

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return new Touch(touches[index]);
		}

		// Host-only: the fingers on the screen, in pixels, every frame until the next call.
		public static void SetTouches(params Vector2[] positions)
		{
			touches = positions == null ? new Vector2[0] : (Vector2[])positions.Clone();
		}

		public static Gyroscope gyro { get { return gyroscope; } }

		public static int accelerationEventCount { get { return events.Length; } }

		public static AccelerationEvent[] accelerationEvents { get { return (AccelerationEvent[])events.Clone(); } }

		// Host-only: whether the device has a gyroscope (SystemInfo.supportsGyroscope) and the gravity it reports.
		public static void SetGyroscope(bool supported, Vector3 gravity)
		{
			SystemInfo.gyroscope = supported;
			gyroscope.gravityValue = gravity;
		}

		// Host-only: the accelerometer events reported every frame until the next call.
		public static void SetAccelerationEvents(params AccelerationEvent[] accelerationEvents)
		{
			events = accelerationEvents == null ? new AccelerationEvent[0] : (AccelerationEvent[])accelerationEvents.Clone();
		}

		internal static void Clear()
		{
			SetGyroscope(false, Vector3.zero);
			gyroscope.enabled = false;
			events = new AccelerationEvent[0];
			touches = new Vector2[0];
		}
	}

	public static class SystemInfo
	{
		internal static bool gyroscope;

		public static bool supportsGyroscope { get { return gyroscope; } }
	}
}
