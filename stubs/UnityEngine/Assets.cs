// Stand-in for the Unity engine: assets that scripts and tests build in code (ScriptableObject, TextAsset, AudioClip, textures, materials, shaders, meshes).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Data assets; subclasses are made with new.
	public class ScriptableObject : Object
	{
	}

	public class TextAsset : Object
	{
		readonly string content;

		public TextAsset(string text)
		{
			content = text ?? "";
		}

		public string text { get { return content; } }

		internal override Object CloneAsset()
		{
			return new TextAsset(content);
		}
	}

	public class AudioClip : Object
	{
	}

	public class Texture : Object
	{
	}

	// Pixels live in memory; coordinates outside the texture wrap around, as with Unity's default Repeat mode.
	public class Texture2D : Texture
	{
		readonly int w, h;
		readonly Color[] pixels;

		public Texture2D(int width, int height)
		{
			w = width;
			h = height;
			pixels = new Color[width * height];
		}

		public int width { get { return w; } }

		public int height { get { return h; } }

		public void SetPixel(int x, int y, Color color)
		{
			pixels[Index(x, y)] = color;
		}

		public Color GetPixel(int x, int y)
		{
			return pixels[Index(x, y)];
		}

		int Index(int x, int y)
		{
			x = ((x % w) + w) % w;
			y = ((y % h) + h) % h;
			return y * w + x;
		}

		internal override Object CloneAsset()
		{
			Texture2D copy = new Texture2D(w, h);
			Array.Copy(pixels, copy.pixels, pixels.Length);
			return copy;
		}
	}

	// Shader globals are only stored; there is nothing to draw.
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		static readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		Shader()
		{
		}

		// The same Shader object for the same name.
		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s))
			{
				s = new Shader();
				s.name = name;
				shaders[name] = s;
			}
			return s;
		}

		public static void SetGlobalVector(string propertyName, Vector4 vec)
		{
			vectors[propertyName] = vec;
		}

		public static void SetGlobalFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}

		// Zero for a name never set.
		public static Vector4 GetGlobalVector(string propertyName)
		{
			Vector4 v;
			return vectors.TryGetValue(propertyName, out v) ? v : new Vector4(0, 0, 0, 0);
		}

		public static float GetGlobalFloat(string propertyName)
		{
			float f;
			return floats.TryGetValue(propertyName, out f) ? f : 0f;
		}

		internal static void ClearGlobals()
		{
			vectors.Clear();
			floats.Clear();
		}
	}

	// Keeps the colours and texture set on it; "_Color" is the main colour.
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			mainTexture = source.mainTexture;
			foreach (var pair in source.colors) colors[pair.Key] = pair.Value;
		}

		public Shader shader { get; set; }

		public Texture mainTexture { get; set; }

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetColor(string propertyName, Color color)
		{
			colors[propertyName] = color;
		}

		// Black (0,0,0,0) for a property never set.
		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : new Color(0, 0, 0, 0);
		}

		internal override Object CloneAsset()
		{
			return new Material(this);
		}
	}

	// Arrays are copied in and out, as in Unity. Vertices must be set before triangles that index them.
	public class Mesh : Object
	{
		Vector3[] vertexArray = new Vector3[0];
		Vector3[] normalArray = new Vector3[0];
		Vector4[] tangentArray = new Vector4[0];
		Color[] colorArray = new Color[0];
		Vector2[] uvArray = new Vector2[0];
		Vector2[] uv2Array = new Vector2[0];
		int[] triangleArray = new int[0];
		internal Vector3 boundsMin, boundsMax;

		public Mesh()
		{
		}

		public Vector3[] vertices
		{
			get { return (Vector3[])vertexArray.Clone(); }
			set { vertexArray = Copy(value); }
		}

		public Vector3[] normals
		{
			get { return (Vector3[])normalArray.Clone(); }
			set { normalArray = Checked(value, "normals"); }
		}

		public Vector4[] tangents
		{
			get { return (Vector4[])tangentArray.Clone(); }
			set { tangentArray = Checked(value, "tangents"); }
		}

		public Color[] colors
		{
			get { return (Color[])colorArray.Clone(); }
			set { colorArray = Checked(value, "colors"); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])uvArray.Clone(); }
			set { uvArray = Checked(value, "uv"); }
		}

		// In Unity 4 uv1 and uv2 both name the second texture coordinate set.
		public Vector2[] uv1
		{
			get { return uv2; }
			set { uv2 = value; }
		}

		public Vector2[] uv2
		{
			get { return (Vector2[])uv2Array.Clone(); }
			set { uv2Array = Checked(value, "uv2"); }
		}

		public int[] triangles
		{
			get { return (int[])triangleArray.Clone(); }
			set
			{
				int[] t = Copy(value);
				foreach (int i in t)
					if (i < 0 || i >= vertexArray.Length)
					{
						Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
						return;
					}
				triangleArray = t;
			}
		}

		public void RecalculateBounds()
		{
			boundsMin = boundsMax = vertexArray.Length > 0 ? vertexArray[0] : Vector3.zero;
			foreach (Vector3 v in vertexArray)
			{
				boundsMin = new Vector3(Math.Min(boundsMin.x, v.x), Math.Min(boundsMin.y, v.y), Math.Min(boundsMin.z, v.z));
				boundsMax = new Vector3(Math.Max(boundsMax.x, v.x), Math.Max(boundsMax.y, v.y), Math.Max(boundsMax.z, v.z));
			}
		}

		static T[] Copy<T>(T[] source)
		{
			return source == null ? new T[0] : (T[])source.Clone();
		}

		// Per-vertex arrays must be empty or match the vertex count.
		T[] Checked<T>(T[] source, string what)
		{
			T[] copy = Copy(source);
			if (copy.Length != 0 && copy.Length != vertexArray.Length)
			{
				Debug.LogError("Mesh." + what + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
				return new T[0];
			}
			return copy;
		}

		internal override Object CloneAsset()
		{
			Mesh copy = new Mesh();
			copy.vertexArray = vertexArray;
			copy.normalArray = normalArray;
			copy.tangentArray = tangentArray;
			copy.colorArray = colorArray;
			copy.uvArray = uvArray;
			copy.uv2Array = uv2Array;
			copy.triangleArray = triangleArray;
			copy.boundsMin = boundsMin;
			copy.boundsMax = boundsMax;
			return copy;
		}
	}
}
