// Stand-in for the Unity engine: coroutines and what they can wait on (null = one frame, WaitForSeconds, another Coroutine, WWW).
using System;
using System.Collections;
using System.IO;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		readonly IEnumerator routine;
		internal bool done;
		bool running;
		// What the routine waits on: a frame number, a time, another coroutine or a download.
		int resumeFrame;
		double resumeTime = double.NegativeInfinity;
		Coroutine waitCoroutine;
		WWW waitWWW;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
			Host.coroutines.Add(this);
		}

		internal bool Ready()
		{
			if (done || running) return false;
			if (waitCoroutine != null) return waitCoroutine.done;
			if (waitWWW != null) return waitWWW.isDone && Host.frameCount >= resumeFrame;
			return Host.frameCount >= resumeFrame && Time.timeD + 1e-5 >= resumeTime;
		}

		// Runs the routine up to its next yield and records what that yield waits on.
		internal void Advance()
		{
			waitCoroutine = null;
			waitWWW = null;
			resumeTime = double.NegativeInfinity;
			while (!done)
			{
				bool more;
				running = true;
				try
				{
					more = routine.MoveNext();
				}
				catch (Exception e)
				{
					Host.ReportException(e);
					more = false;
				}
				running = false;
				if (done) return;
				if (!more)
				{
					Stop();
					return;
				}
				object y = routine.Current;
				Coroutine nested = y as Coroutine;
				if (nested != null)
				{
					if (nested.done) continue;
					waitCoroutine = nested;
				}
				else if (y is WaitForSeconds)
					resumeTime = Time.timeD + ((WaitForSeconds)y).seconds;
				else if (y is WWW)
					waitWWW = (WWW)y;
				resumeFrame = Host.frameCount + 1;
				return;
			}
		}

		internal void Stop()
		{
			if (done) return;
			done = true;
			owner.coroutines.Remove(this);
			Host.coroutines.Remove(this);
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		// Waits in scaled game time (Time.time).
		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// There is no network here: a file:// URL or a local path is read from disk, anything else ends with an error.
	public sealed class WWW
	{
		public WWW(string url)
		{
			bytes = new byte[0];
			string path = null;
			if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				path = Uri.UnescapeDataString(url.Substring("file://".Length));
			else if (url != null && Path.IsPathRooted(url))
				path = url;
			if (path == null)
				error = "Could not resolve host: there is no network in this host (" + url + ")";
			else
			{
				try
				{
					bytes = File.ReadAllBytes(path);
				}
				catch (Exception e)
				{
					error = "Couldn't open file " + path + ": " + e.Message;
				}
			}
			isDone = true;
		}

		// Null when the download worked.
		public string error { get; private set; }

		public byte[] bytes { get; private set; }

		public int bytesDownloaded { get { return bytes.Length; } }

		public bool isDone { get; private set; }
	}
}
