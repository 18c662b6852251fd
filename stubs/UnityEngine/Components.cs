// Stand-in for the Unity engine: the built-in rendering, camera, particle and audio components; they keep their state headless.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material shared;
		[NonSerialized] bool ownsInstance;

		public bool enabled { get; set; } = true;

		// The first read makes this renderer its own copy of the shared material and uses it from then on.
		public Material material
		{
			get
			{
				if (!ownsInstance)
				{
					shared = shared == null ? new Material((Shader)null) : new Material(shared);
					shared.name = (shared.name ?? "") + " (Instance)";
					ownsInstance = true;
				}
				return shared;
			}
			set
			{
				shared = value;
				ownsInstance = false;
			}
		}

		public Material sharedMaterial
		{
			get { return shared; }
			set
			{
				shared = value;
				ownsInstance = false;
			}
		}

		public Transform lightProbeAnchor { get; set; }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	// Field of view in degrees (vertical) or an orthographic half height; the aspect is Screen.width / Screen.height.
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;

		public bool orthographic { get; set; }

		public float orthographicSize { get; set; } = 5f;

		// Viewport x and y run 0..1 across the view; z is the world distance in front of the camera.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float aspect = Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;
			float halfHeight = orthographic ? orthographicSize : position.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float halfWidth = halfHeight * aspect;
			Transform t = transform;
			return t.position + t.forward * position.z
				+ t.right * ((position.x * 2 - 1) * halfWidth)
				+ t.up * ((position.y * 2 - 1) * halfHeight);
		}
	}

	// Nothing is simulated: Play starts the clock, and the system counts as playing for duration seconds.
	public class ParticleSystem : Component
	{
		[NonSerialized] float playStart = float.NegativeInfinity;

		public float duration { get; set; } = 5f;

		public bool enableEmission { get; set; } = true;

		public Color startColor { get; set; } = new Color(1, 1, 1, 1);

		public bool isPlaying { get { return Time.time < playStart + duration; } }

		public void Play()
		{
			Play(true);
		}

		// With children, every ParticleSystem below this one plays too.
		public void Play(bool withChildren)
		{
			playStart = Time.time;
			if (!withChildren) return;
			foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
				if (ps != this) ps.playStart = Time.time;
		}
	}

	// Sounds are not played; each one-shot is recorded in Host.SoundsPlayed.
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Host.SoundsPlayed.Add(clip);
		}
	}

	// Type only.
	public class LightProbeGroup : Component
	{
	}
}
