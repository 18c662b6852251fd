// Stand-in for the Unity engine: Host, the headless player loop that tests and the example drive instead of the Unity player.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		// Seconds per physics step, as Unity's default Time.fixedDeltaTime.
		const float FixedStep = 0.02f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frameCount;
		static double fixedTime;

		// Every Debug message, as "Log: ...", "Warning: ..." or "Error: ...".
		public static readonly List<string> Log = new List<string>();
		public static bool LogToConsole = true;
		// Exceptions thrown by scripts' messages and coroutines; like Unity, the host logs them and goes on.
		public static readonly List<Exception> Exceptions = new List<Exception>();
		// URLs passed to Application.OpenURL.
		public static readonly List<string> OpenedURLs = new List<string>();
		// What each scene holds, by name: Application.LoadLevel runs the builder that the example or a test registered.
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		// Clips passed to AudioSource.PlayOneShot.
		public static readonly List<AudioClip> SoundsPlayed = new List<AudioClip>();

		// One frame: destroys queued between frames, pending Starts, fixed steps (FixedUpdate, rigidbodies,
		// triggers), Starts of new behaviours, Update, coroutines, LateUpdate, then the frame's destroys.
		public static void Step(float deltaTime)
		{
			frameCount++;
			Time.realTime += deltaTime;
			Time.unscaledDelta = deltaTime;
			deltaTime *= Time.timeScale;
			Time.timeD += deltaTime;
			Time.delta = deltaTime;
			Time.smoothDelta = frameCount == 1 ? deltaTime : Time.smoothDelta + (deltaTime - Time.smoothDelta) * 0.2f;
			// Destroys asked for between frames (e.g. in a test's setup) belong to the frame before this one.
			ProcessDestroys();
			RunStarts();
			double frameTime = Time.timeD;
			while (fixedTime + FixedStep <= frameTime + 1e-7)
			{
				fixedTime += FixedStep;
				Time.timeD = fixedTime;
				Time.delta = FixedStep;
				Broadcast("FixedUpdate");
				Physics.Step(FixedStep);
			}
			Time.timeD = frameTime;
			Time.delta = deltaTime;
			RunStarts();
			Broadcast("Update");
			// Repeated so that a coroutine waiting on one that just ended resumes in the same frame.
			for (bool progressed = true; progressed; )
			{
				progressed = false;
				foreach (Coroutine co in coroutines.ToArray())
					if (co.Ready() && !co.owner.destroyed && co.owner.gameObject.activeInHierarchy)
					{
						co.Advance();
						progressed = true;
					}
			}
			Broadcast("LateUpdate");
			ProcessDestroys();
		}

		// Steps frames of 1/60 s until the given time has passed.
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds * 60 - 1e-4);
			for (int i = 0; i < frames; i++) Step(1f / 60f);
		}

		// A fresh start: destroys every object (OnDestroy runs) and clears time, player prefs (also the saved
		// file), shader globals, input, the layer matrix, the host's logs and its registered scenes; Random starts
		// from one seed, so runs repeat.
		public static void Reset()
		{
			Restart();
			Random.InitState(0);
			Scenes.Clear();
			if (File.Exists(PlayerPrefs.FilePath)) File.Delete(PlayerPrefs.FilePath);
		}

		// Quitting and launching again: saves the player prefs as Unity does on quit, then clears everything
		// like Reset; the prefs are read back from the file on next use.
		public static void Restart()
		{
			PlayerPrefs.Save();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentTransform == null) DestroyNow(go);
			objects.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			frameCount = 0;
			fixedTime = 0;
			Time.Clear();
			PlayerPrefs.Unload();
			Shader.ClearGlobals();
			Physics.Clear();
			Input.Clear();
			Screen.SetResolution(1280, 720, true);
			Application.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Log.Clear();
			Exceptions.Clear();
			OpenedURLs.Clear();
			SoundsPlayed.Clear();
		}

		// Loading another scene: destroys every object not kept by Object.DontDestroyOnLoad.
		public static void LoadScene()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentTransform == null && !go.keepOnLoad) DestroyNow(go);
		}

		// The app goes to the background (true) or comes back (false): OnApplicationPause on every active object.
		public static void Pause(bool paused)
		{
			foreach (GameObject go in objects.ToArray())
				go.Deliver("OnApplicationPause", paused);
		}

		public static void SetInternetReachability(NetworkReachability reachability)
		{
			Application.reachability = reachability;
		}

		internal static List<GameObject> Objects()
		{
			return objects;
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static void Write(string kind, object message)
		{
			string line = kind + ": " + (message == null ? "Null" : message.ToString());
			Log.Add(line);
			if (LogToConsole) Console.WriteLine(line);
		}

		internal static void ReportException(Exception e)
		{
			Exceptions.Add(e);
			Write("Error", e);
		}

		// Awake once, then OnEnable if the behaviour is enabled on an active object and not yet enabled.
		internal static void Awaken(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Messages.Send(mb, "Awake");
			}
			if (!mb.destroyed && mb.enabledFlag && !mb.live && mb.gameObject.activeInHierarchy)
			{
				mb.live = true;
				Messages.Send(mb, "OnEnable");
			}
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (!mb.live) return;
			mb.live = false;
			Messages.Send(mb, "OnDisable");
		}

		// Enabled behaviours on active objects, in creation order.
		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.live && !mb.destroyed) found.Add(mb);
				}
			return found;
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in LiveBehaviours())
				if (mb.live && mb.started && !mb.destroyed) Messages.Send(mb, message);
		}

		// Start runs once, before the first Update, for behaviours that are enabled on an active object
		// and not about to be destroyed (a duplicate singleton destroyed in Awake never starts).
		static void RunStarts()
		{
			for (int round = 0; round < 100; round++)
			{
				List<MonoBehaviour> waiting = LiveBehaviours().FindAll(mb => !mb.started && !DestroyPending(mb));
				if (waiting.Count == 0) return;
				foreach (MonoBehaviour mb in waiting)
				{
					if (mb.started || !mb.live || mb.destroyed) continue;
					mb.started = true;
					Messages.Send(mb, "Start");
				}
			}
		}

		static bool DestroyPending(MonoBehaviour mb)
		{
			if (mb.destroyQueued) return true;
			for (Transform t = mb.transform; t != null; t = t.parentTransform)
				if (t.gameObject.destroyQueued) return true;
			return false;
		}

		internal static void QueueDestroy(Object obj)
		{
			pendingDestroy.Add(obj);
		}

		static void ProcessDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] batch = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object obj in batch)
					if (!obj.destroyed) DestroyNow(obj);
			}
		}

		// OnDisable for enabled behaviours, then OnDestroy for those whose Awake ran; then the object equals null.
		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Gather(go, tree);
				foreach (GameObject g in tree)
					foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
					{
						mb.StopAllCoroutines();
						Disable(mb);
					}
				foreach (GameObject g in tree)
					foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
						if (mb.awoken) Messages.Send(mb, "OnDestroy");
				Transform parent = go.transform.parentTransform;
				if (parent != null) parent.children.Remove(go.transform);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
					objects.Remove(g);
				}
			}
			else if (comp != null)
			{
				if (comp is Transform)
				{
					Debug.LogError("Destroying the transform component is not allowed.");
					return;
				}
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null)
				{
					mb.StopAllCoroutines();
					Disable(mb);
					if (mb.awoken) Messages.Send(mb, "OnDestroy");
				}
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
			}
			else
				obj.destroyed = true;
		}

		static void Gather(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.children) Gather(child.gameObject, tree);
		}
	}
}
