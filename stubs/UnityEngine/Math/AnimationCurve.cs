// Stand-in for the Unity engine's AnimationCurve and Keyframe: cubic Hermite segments by key tangents, clamped outside the keys.
using System;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }

		public Keyframe(float time, float value) : this(time, value, 0f, 0f)
		{
		}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		Keyframe[] points;

		public AnimationCurve(params Keyframe[] keys)
		{
			points = keys == null ? new Keyframe[0] : (Keyframe[])keys.Clone();
			Array.Sort(points, (a, b) => a.time.CompareTo(b.time));
		}

		// A copy of the keys in time order.
		public Keyframe[] keys
		{
			get { return (Keyframe[])points.Clone(); }
		}

		// Straight line from (timeStart, valueStart) to (timeEnd, valueEnd).
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
		}

		// 0 with no keys. Between two keys, the left key's outTangent and the right key's inTangent
		// are slopes (value per unit of time). An infinite tangent holds the left value (a step).
		public float Evaluate(float time)
		{
			if (points.Length == 0) return 0f;
			if (time <= points[0].time) return points[0].value;
			int last = points.Length - 1;
			if (time >= points[last].time) return points[last].value;
			int i = 0;
			while (points[i + 1].time < time) i++;
			Keyframe k0 = points[i], k1 = points[i + 1];
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k1.value;
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
			float t = (time - k0.time) / dt;
			float t2 = t * t, t3 = t2 * t;
			float h00 = 2f * t3 - 3f * t2 + 1f;
			float h10 = t3 - 2f * t2 + t;
			float h01 = -2f * t3 + 3f * t2;
			float h11 = t3 - t2;
			return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
		}
	}
}
