// Stand-in for the Unity engine: objects, components, transforms and scripts. The Host class
// below does what the engine itself does each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Host.destroys.Add(new KeyValuePair<Object, double>(obj, Host.now + t)); }
		public static void DontDestroyOnLoad(Object obj) { Host.GameObjectOf(obj).kept = true; }

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Host.scene.Where(go => !go.destroyed && go.active).SelectMany(go => go.components.OfType<T>()).ToArray();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject source = Host.GameObjectOf(original);
			GameObject copy = Host.Copy(source, map);
			copy.name = source.name + "(Clone)";
			foreach (Object o in map.Values.ToList())
				if (o is Component && !(o is Transform))
					Host.Remap((Component)o, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Wake(copy);
			return map[original];
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept, prefab, isActive = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.scene.Add(this);
		}

		public Collider collider { get { return GetComponent<Collider>(); } }

		public bool active
		{
			get { return isActive; }
			set
			{
				if (isActive == value)
					return;
				isActive = value;
				foreach (Behaviour b in components.OfType<Behaviour>().ToList())
					if (!b.awoken)
						Host.Awaken(b);
					else if (b.enabled)
						Host.Call(b, value ? "OnEnable" : "OnDisable");
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToList())
				child.gameObject.SetActiveRecursively(state);
		}

		/// <summary>
		/// While Host.Build runs, Awaken returns at once, so Awake and OnEnable wait until Build
		/// ends. Unity instead calls Awake inside AddComponent on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (c is Behaviour)
				Host.Awaken((Behaviour)(Component)c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return Host.Tree(this).SelectMany(go => go.components.OfType<T>()).ToArray(); }

		/// <summary>
		/// An unknown tag just gives null here, unlike Unity, which throws for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Host.Live().FirstOrDefault(go => go.active && go.tag == tag); }
		public static GameObject Find(string name) { return Host.Live().FirstOrDefault(go => go.active && go.name == name); }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>
		/// A message that no script has does nothing here, unlike Unity, whose SendMessage logs an
		/// error when it finds no receiver. Scripts not yet awake are also skipped.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Behaviour b in components.OfType<MonoBehaviour>().ToList())
				if (b.awoken && !b.destroyed)
					Host.Call(b, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		internal Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		internal bool awoken, started, on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				if (awoken && gameObject.active)
					Host.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this, routine = routine };
			if (Host.Advance(co))
				Host.coroutines.Add(co);
			return co;
		}
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double until;
	}
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		internal Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// Parents' scale is ignored here, unlike Unity, where the world position scales the
			// local position by each parent's scale.
			get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
			set { localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
		}

		public Quaternion rotation
		{
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Transform root { get { return up == null ? this : up.root; } }

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return up; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (up != null)
					up.children.Remove(this);
				up = value;
				if (up != null)
					up.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
		public void Rotate(float x, float y, float z) { Rotate(x, y, z, Space.Self); }

		public void Rotate(float x, float y, float z, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(x, y, z);
			if (relativeTo == Space.Self)
				localRotation = localRotation * q;
			else
				rotation = q * rotation;
		}
	}

	/// <summary>
	/// The engine's own part, for the host program and the tests: levels, prefabs, input and the
	/// frame loop in Unity's order.
	/// </summary>
	public static class Host
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal static string pendingLevel;
		internal static double now;
		static int frame;
		static bool building;

		/// <summary>Raised each frame when the cameras draw, after LateUpdate and before the end-of-frame coroutines.</summary>
		public static event Action Drawn;

		/// <summary>Clears every object, level, setting and stored value.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Live())
				Kill(go);
			scene.Clear();
			coroutines.Clear();
			destroys.Clear();
			axes.Clear();
			levels.Clear();
			touching.Clear();
			PlayerPrefs.DeleteAll();
			Random.seed = 1;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.loadedLevelName = null;
			pendingLevel = null;
			now = frame = 0;
			Time.time = Time.deltaTime = Time.smoothDeltaTime = 0;
		}

		public static void Level(string name, Action build) { levels[name] = build; }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		/// <summary>Builds objects as a loaded scene's: none of them wakes before all exist.</summary>
		public static void Build(Action build)
		{
			building = true;
			int first = scene.Count;
			try
			{
				build();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in scene.Skip(first).ToList())
				Wake(go);
		}

		/// <summary>Loads a level at once, as Application.LoadLevel does at the frame's end.</summary>
		public static void Load(string name)
		{
			pendingLevel = null;
			foreach (GameObject go in Live().Where(go => !go.transform.root.gameObject.kept))
				Kill(go);
			Application.loadedLevelName = name;
			Build(levels[name]);
		}

		/// <summary>Takes an object and its children out of the level: they run nothing until copied.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject part in Tree(go))
			{
				part.prefab = true;
				scene.Remove(part);
			}
			return go;
		}

		/// <summary>Runs one frame of the given length.</summary>
		public static void Step(float dt)
		{
			frame++;
			now += dt;
			Time.time = (float)now;
			Time.deltaTime = Time.smoothDeltaTime = dt;
			foreach (Behaviour b in Scripts())
				if (!b.started)
				{
					b.started = true;
					IEnumerator routine = Call(b, "Start") as IEnumerator;
					if (routine != null)
						((MonoBehaviour)b).StartCoroutine(routine);
				}
			// FixedUpdate and physics run once per Step whatever its length, unlike Unity, which
			// runs them on a fixed timestep, zero or several times in a frame.
			Each("FixedUpdate");
			Physics.Step(dt, touching);
			Each("Update");
			Resume(false);
			Each("LateUpdate");
			Camera.See();
			if (Drawn != null)
				Drawn();
			Resume(true);
			// Destroyed objects go only after the draw and the end-of-frame coroutines, unlike
			// Unity, which removes them before rendering.
			foreach (KeyValuePair<Object, double> d in destroys.Where(d => d.Value <= now + 1e-6).ToList())
			{
				destroys.Remove(d);
				if (d.Key is GameObject)
					Kill((GameObject)d.Key);
				else if (d.Key is Component && !d.Key.destroyed)
				{
					d.Key.destroyed = true;
					((Component)d.Key).gameObject.components.Remove((Component)d.Key);
				}
			}
			if (pendingLevel != null)
				Load(pendingLevel);
		}

		internal static IEnumerable<GameObject> Live() { return scene.Where(go => !go.destroyed).ToList(); }

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			return new[] { go }.Concat(go.transform.children.SelectMany(t => Tree(t.gameObject)));
		}

		internal static GameObject GameObjectOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

		static List<Behaviour> Scripts()
		{
			return Live().Where(go => go.active).SelectMany(go => go.components.OfType<MonoBehaviour>()).Cast<Behaviour>()
				.Where(b => b.awoken && b.enabled).ToList();
		}

		static void Each(string message)
		{
			foreach (Behaviour b in Scripts())
				if (!b.destroyed && b.started && b.enabled && b.gameObject.active)
					Call(b, message);
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.owner.destroyed || co.owner.gameObject.destroyed)
					coroutines.Remove(co);
				else if ((co.routine.Current is WaitForEndOfFrame) == endOfFrame && (endOfFrame || co.frame < frame && now + 1e-6 >= co.until) && !Advance(co))
					coroutines.Remove(co);
			}
		}

		/// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
		internal static bool Advance(Coroutine co)
		{
			if (!co.routine.MoveNext())
				return false;
			co.frame = frame;
			WaitForSeconds wait = co.routine.Current as WaitForSeconds;
			co.until = wait != null ? now + wait.seconds : 0;
			return true;
		}

		/// <summary>Calls a script's message, at any visibility, when it has one.</summary>
		internal static object Call(Component c, string message, params object[] args)
		{
			Type type = c.GetType();
			Dictionary<string, MethodInfo> found;
			if (!methods.TryGetValue(type, out found))
				methods[type] = found = new Dictionary<string, MethodInfo>();
			MethodInfo method;
			if (!found.TryGetValue(message, out method))
			{
				for (Type t = type; method == null && t != null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message);
				found[message] = method;
			}
			if (method == null)
				return null;
			object[] given = method.GetParameters().Length == 0 ? null : args.Length > 0 && args[0] != null ? args : new object[1];
			try
			{
				return method.Invoke(c, given);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		internal static void Awaken(Behaviour b)
		{
			GameObject go = b.gameObject;
			if (b.awoken || building || go.prefab || !go.active || go.destroyed)
				return;
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed)
				Call(b, "OnEnable");
		}

		internal static void Wake(GameObject go)
		{
			foreach (GameObject part in Tree(go).ToList())
				foreach (Behaviour b in part.components.OfType<Behaviour>().ToList())
					Awaken(b);
		}

		internal static void Kill(GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (Transform child in go.transform.children.ToList())
				Kill(child.gameObject);
			foreach (Behaviour b in go.components.OfType<Behaviour>())
				if (b.awoken && b.enabled && go.active)
					Call(b, "OnDisable");
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			go.transform.parent = null;
			scene.Remove(go);
		}

		/// <summary>Copies an object, its children and their components into the level.</summary>
		internal static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, isActive = source.isActive };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component clone = c.Clone();
				Behaviour b = clone as Behaviour;
				if (b != null)
					b.awoken = b.started = false;
				copy.Attach(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		/// <summary>Points a copied component's references into the copied object at the copies.</summary>
		internal static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Object o = f.GetValue(c) as Object;
					Object[] list = f.GetValue(c) as Object[];
					if (o != null && map.ContainsKey(o))
						f.SetValue(c, map[o]);
					else if (list != null && list.Any(e => e != null && map.ContainsKey(e)))
					{
						Array copy = Array.CreateInstance(f.FieldType.GetElementType(), list.Length);
						for (int i = 0; i < list.Length; i++)
							copy.SetValue(list[i] != null && map.ContainsKey(list[i]) ? map[list[i]] : list[i], i);
						f.SetValue(c, copy);
					}
				}
		}
	}
}
