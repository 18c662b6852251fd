// Stand-in for the Unity engine's Gradient, GradientColorKey and GradientAlphaKey: keys blended linearly over 0..1.
namespace UnityEngine
{
	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey(Color col, float time)
		{
			color = col;
			this.time = time;
		}
	}

	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;

		public GradientAlphaKey(float alpha, float time)
		{
			this.alpha = alpha;
			this.time = time;
		}
	}

	public class Gradient
	{
		// A new gradient is opaque white, as in Unity.
		GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		// Keys are expected in time order.
		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			this.colorKeys = (GradientColorKey[])colorKeys.Clone();
			this.alphaKeys = (GradientAlphaKey[])alphaKeys.Clone();
		}

		// Colour at time (clamped to the first and last keys); alpha comes from the alpha keys.
		public Color Evaluate(float time)
		{
			Color c = Color.white;
			if (colorKeys.Length > 0) {
				int i = 0;
				while (i < colorKeys.Length - 1 && colorKeys[i + 1].time < time) i++;
				GradientColorKey k0 = colorKeys[i], k1 = colorKeys[i < colorKeys.Length - 1 ? i + 1 : i];
				c = k1.time > k0.time ? Color.Lerp(k0.color, k1.color, (time - k0.time) / (k1.time - k0.time))
					: time > k0.time ? k1.color : k0.color;
			}
			float alpha = 1f;
			if (alphaKeys.Length > 0) {
				int i = 0;
				while (i < alphaKeys.Length - 1 && alphaKeys[i + 1].time < time) i++;
				GradientAlphaKey k0 = alphaKeys[i], k1 = alphaKeys[i < alphaKeys.Length - 1 ? i + 1 : i];
				alpha = k1.time > k0.time ? Mathf.Lerp(k0.alpha, k1.alpha, (time - k0.time) / (k1.time - k0.time))
					: time > k0.time ? k1.alpha : k0.alpha;
			}
			c.a = alpha;
			return c;
		}
	}
}
