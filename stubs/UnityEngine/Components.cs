// Stand-in for the Unity engine: cameras, rays against box colliders, layers, player prefs and the
// plain components the scripts touch (meshes, renderers, audio, animator, text). Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Nothing is drawn here: renderers, materials and meshes only hold values, and the only
	/// physics is a ray tested against boxes.
	/// </summary>
	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint(float distance) => origin + direction * distance;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public class Collider : Component
	{
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		/// <summary>
		/// Each collider is an axis-aligned box of its size centred on its transform position,
		/// ignoring rotation and scale; a ray that starts inside a box hits it at distance 0,
		/// whereas Unity's Raycast does not report colliders containing the ray origin.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				float near = 0, far = distance;
				Vector3 min = c.transform.position - c.size * 0.5f, max = c.transform.position + c.size * 0.5f;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
					float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
					float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
					if (Mathf.Abs(d) < 1e-8f)
					{
						if (o < lo || o > hi)
							near = far + 1;
						continue;
					}
					float a = (lo - o) / d, b = (hi - o) / d;
					near = Mathf.Max(near, Mathf.Min(a, b));
					far = Mathf.Min(far, Mathf.Max(a, b));
				}
				if (near <= far && near < hit.distance)
					hit = new RaycastHit { point = ray.GetPoint(near), distance = near, collider = c };
			}
			return hit.collider != null;
		}
	}

	public struct LayerMask
	{
		static readonly string[] mNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Jump", "Mob", "Touch" };
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
		public static int NameToLayer(string layerName) => Array.IndexOf(mNames, layerName);
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = orthographic ? orthographicSize : position.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float w = h * pixelWidth / pixelHeight;
			return transform.position + transform.rotation * new Vector3((position.x / pixelWidth * 2 - 1) * w, (position.y / pixelHeight * 2 - 1) * h, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(near, orthographic ? transform.forward : near - transform.position);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> mPrefs = new Dictionary<string, object>();
		static string File => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

		static PlayerPrefs()
		{
			if (System.IO.File.Exists(File))
				foreach (string[] l in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')))
					mPrefs[l[0]] = l[1] == "i" ? int.Parse(l[2]) : (object)l[2];
		}

		public static int GetInt(string key, int defaultValue = 0) => mPrefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => mPrefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => mPrefs[key] = value;
		public static void SetString(string key, string value) => mPrefs[key] = value;
		public static bool HasKey(string key) => mPrefs.ContainsKey(key);
		public static void DeleteAll() => mPrefs.Clear();

		public static void Save() => System.IO.File.WriteAllLines(File, mPrefs.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
	}

	public class Mesh : Object
	{
		public Vector3[] vertices, normals;
		public int[] triangles;
		public Vector2[] uv;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Material : Object
	{
		Dictionary<string, Color> mColors = new Dictionary<string, Color>();
		public Color GetColor(string propertyName) => mColors.TryGetValue(propertyName, out Color c) ? c : Color.white;
		public void SetColor(string propertyName, Color color) => mColors[propertyName] = color;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Parameters and triggers are ignored in this stub, so no animator state ever changes,
		/// unlike Unity, which stores them and drives transitions.
		/// </summary>
		public void SetInteger(string name, int value) { }
		public void SetTrigger(string name) { }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class ExecuteInEditMode : Attribute { }
	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
