// Stand-in for the Unity engine: colliders and plain physics, cameras, meshes, sound and
// animation holders, and the application's services. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the engine's colliders, ray and overlap tests, bodies, cameras, meshes, sound,
	/// animation and application services; the internal Physics.Step and Camera.See calls send the
	/// overlap and visibility messages through SendMessage.
	/// </summary>
	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }

	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, IPhonePlayer, Android }

	/// <summary>A box the size of its object's scale around its position.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.localScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class BoxCollider : Collider { }

	public class CharacterController : Collider
	{
		public float height = 2f;
		public Vector3 center;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public static class Physics
	{
		static IEnumerable<Collider> Colliders()
		{
			return Host.Live().Where(go => go.active).SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled).ToList();
		}

		/// <summary>The nearest box, turned with its object, that the ray enters within the distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			bool any = false;
			foreach (Collider c in Colliders())
			{
				Quaternion back = Quaternion.Inverse(c.transform.rotation);
				Vector3 o = back * (origin - c.transform.position), d = back * direction.normalized, half = c.bounds.size / 2;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = 0;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(d[i]) < 1e-9f)
					{
						if (Math.Abs(o[i]) > half[i])
							far = -1;
						continue;
					}
					float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
					if (Math.Min(t1, t2) > near)
					{
						near = Math.Min(t1, t2);
						axis = i;
					}
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near < 0 || near > far || near > best)
					continue;
				Vector3 n = axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward;
				best = near;
				any = true;
				hitInfo.point = origin + direction.normalized * near;
				hitInfo.normal = c.transform.rotation * (d[axis] > 0 ? -n : n);
			}
			return any;
		}

		/// <summary>Moves the bodies, then tells both objects of each pair of boxes that begins to overlap.</summary>
		internal static void Step(float dt, HashSet<Tuple<Collider, Collider>> touching)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
				body.transform.position += body.velocity * dt;
			List<Collider> all = Colliders().ToList();
			List<Tuple<Collider, Collider>> now = new List<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Bounds a = all[i].bounds, b = all[j].bounds;
					Vector3 gap = a.center - b.center, reach = (a.size + b.size) / 2;
					if (all[i].gameObject != all[j].gameObject && Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y && Math.Abs(gap.z) < reach.z)
						now.Add(Tuple.Create(all[i], all[j]));
				}
			foreach (Tuple<Collider, Collider> pair in now.Where(p => !touching.Contains(p)))
			{
				if (pair.Item1.enabled && pair.Item2.enabled)
					pair.Item1.gameObject.SendMessage("OnTriggerEnter", pair.Item2);
				if (pair.Item1.enabled && pair.Item2.enabled)
					pair.Item2.gameObject.SendMessage("OnTriggerEnter", pair.Item1);
			}
			touching.Clear();
			touching.UnionWith(now);
		}
	}

	/// <summary>Forces act as one Unity physics step of 0.02 s; the host moves the body by its velocity.</summary>
	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void AddForce(float x, float y, float z) { velocity += new Vector3(x, y, z) * (0.02f / mass); }
		public void AddTorque(Vector3 torque) { angularVelocity += torque * (0.02f / mass); }

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			float falloff = Mathf.Clamp01(1 - away.magnitude / explosionRadius);
			away = away.sqrMagnitude > 1e-9f ? away.normalized : Vector3.up;
			velocity += away * (explosionForce * falloff * 0.02f / mass);
		}
	}

	/// <summary>An orthographic view: a box orthographicSize high on each side of its centre.</summary>
	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public float orthographicSize = 5f;
		/// <summary>
		/// This is a fixed ratio, whereas Unity derives a camera's aspect from its screen or target
		/// size.
		/// </summary>
		public float aspect = 1.5f;

		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(v.x / (2 * orthographicSize * aspect) + 0.5f, v.y / (2 * orthographicSize) + 0.5f, v.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2 * orthographicSize * aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z);
		}

		/// <summary>Sends OnBecameVisible and OnBecameInvisible as renderers enter and leave every view.</summary>
		internal static void See()
		{
			Camera[] cameras = allCameras;
			foreach (Renderer r in FindObjectsOfType<Renderer>())
			{
				bool seen = r.enabled && cameras.Any(c => (c.cullingMask & (1 << r.gameObject.layer)) != 0 && InView(c.WorldToViewportPoint(r.transform.position)));
				if (seen != r.visible)
				{
					r.visible = seen;
					r.gameObject.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible");
				}
			}
		}

		static bool InView(Vector3 v) { return v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1 && v.z > 0; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Vector4[] tangents = new Vector4[0];
		public int[] triangles = new int[0];
		/// <summary>
		/// This always returns 1, and GetTriangles ignores its index; Unity reports each submesh of
		/// the mesh.
		/// </summary>
		public int subMeshCount { get { return 1; } }
		public int[] GetTriangles(int submesh) { return triangles; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		internal bool visible;
		public Material[] materials = { new Material() };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Once set, isPlaying stays true here, whereas in Unity it turns false when a clip that
		/// does not loop ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public float speed = 1f;
	}

	/// <summary>Holds clips and which one plays; nothing is animated.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// An unknown name throws here, where Unity gives null.
		/// </summary>
		public AnimationState this[string name] { get { return states[name]; } }
		/// <summary>
		/// The clip argument is not kept; only a state under the new name is made, unlike Unity,
		/// which adds the clip.
		/// </summary>
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(); }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName { get; internal set; }

		/// <summary>Every level is on this machine.</summary>
		public static float GetStreamProgressForLevel(string levelName) { return 1f; }

		/// <summary>The level loads at the end of this frame.</summary>
		public static void LoadLevel(string name) { Host.pendingLevel = name; }

		/// <summary>
		/// This prints the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("open: " + url); }
	}

	public static class Input
	{
		public static float GetAxis(string axisName)
		{
			float value;
			return Host.axes.TryGetValue(axisName, out value) ? value : 0f;
		}
	}

	/// <summary>Stored values, kept in memory for this run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
