using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A racer's recorded path (type of Racer.historyCurrent and historyBest), replayed by ghosts.
/// </summary>
public class RacerHistory
{
	/// <summary>
	/// One recorded physics step: when, where and how the racer was turned.
	/// </summary>
	public struct Sample
	{
		public float time;
		public Vector3 position;
		public Quaternion rotation;
	}

	public List<Sample> samples = new List<Sample>();

	public void Record(float time, Vector3 position, Quaternion rotation)
	{
		Sample sample;
		sample.time = time;
		sample.position = position;
		sample.rotation = rotation;
		samples.Add(sample);
	}

	/// <summary>
	/// Seconds from the first sample to the last.
	/// </summary>
	public float Duration
	{
		get { return samples.Count == 0 ? 0f : samples[samples.Count - 1].time - samples[0].time; }
	}

	/// <summary>
	/// The pose elapsed seconds after the first sample, between the two samples either side;
	/// past the end it stays at the last sample.
	/// </summary>
	public void Evaluate(float elapsed, out Vector3 position, out Quaternion rotation)
	{
		float time = samples[0].time + elapsed;
		int next = 1;
		while (next < samples.Count && samples[next].time < time)
		{
			next++;
		}
		if (next >= samples.Count)
		{
			position = samples[samples.Count - 1].position;
			rotation = samples[samples.Count - 1].rotation;
			return;
		}

		Sample a = samples[next - 1];
		Sample b = samples[next];
		float t = b.time > a.time ? (time - a.time) / (b.time - a.time) : 1f;
		position = Vector3.Lerp(a.position, b.position, t);
		rotation = Quaternion.Slerp(a.rotation, b.rotation, t);
	}

	/// <summary>
	/// A copy that no longer records, so it keeps the path as it is now.
	/// </summary>
	public RacerHistory GetStaticCopy()
	{
		RacerHistory copy = new RacerHistory();
		copy.samples.AddRange(samples);
		return copy;
	}
}
