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
	/// A copy that no longer records, so it keeps the path as it is now.
	/// </summary>
	public RacerHistory GetStaticCopy()
	{
		RacerHistory copy = new RacerHistory();
		copy.samples.AddRange(samples);
		return copy;
	}
}
