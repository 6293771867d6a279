// Stand-in for the Unity engine's core (UnityEngine): objects and components, the transform
// hierarchy, scene loading and the frame loop with coroutines, as Unity runs them for the game's
// scripts. Unity itself can't run here; only the members that the scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>Clones a GameObject with its children and components; the clone is enabled at once.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = ((GameObject)original).Clone(null);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			if (clone.activeSelf)
				Engine.Notify(clone, true);
			return clone;
		}

		/// <summary>Destroys the object at the end of the frame in which t seconds have passed.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.destroyAt.Add((obj, Time.time + t));
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.roots.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public static GameObject Find(string name) =>
			Engine.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
				Engine.Notify(this, value);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (activeInHierarchy)
				Engine.Call(c, "OnEnable");
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Engine.all.Add(c);
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in components)
				copy.Attach(c.Copy());
			foreach (Transform child in transform.children)
				child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal virtual Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			if (c is MonoBehaviour m)
				m.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get => on;
			set
			{
				if (on == value)
					return;
				on = value;
				if (gameObject.activeInHierarchy)
					Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the routine to its first yield now; the frame loop goes on with it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;

		internal void Step()
		{
			bool more = false;
			try { more = routine.MoveNext(); }
			finally { if (!more) Engine.coroutines.Remove(this); }
			resumeAt = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f);
			frame = Engine.frameCount;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the world position and rotation, as Unity does.</summary>
		public Transform parent
		{
			get => parentT;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentT != null) parentT.children.Remove(this); else Engine.roots.Remove(gameObject);
				parentT = value;
				if (value != null) value.children.Add(this); else Engine.roots.Add(gameObject);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition;
			set => localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
		}

		public Quaternion rotation
		{
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
		public Transform FindChild(string n) => Find(n);
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

		internal IEnumerable<Transform> Walk()
		{
			yield return this;
			foreach (Transform c in children.ToList())
				foreach (Transform t in c.Walk())
					yield return t;
		}
	}

	/// <summary>The frame loop and the scene that it runs: what Unity does between the scripts' calls.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Component> all = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(Object obj, float at)> destroyAt = new List<(Object, float)>();
		internal static int frameCount;
		internal static bool building;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Clears the old scene, builds the new one, then enables what it holds.</summary>
		internal static void Load(Action build)
		{
			foreach (GameObject root in roots.ToList())
				DestroyNow(root);
			destroyAt.Clear();
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (Behaviour b in Live<Behaviour>())
				Call(b, "OnEnable");
		}

		/// <summary>Runs one frame of dt seconds: Start, navigation, triggers, Update, coroutines, LateUpdate, OnGUI, destroys.</summary>
		public static void Frame(float dt)
		{
			frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			GUI.drawn.Clear();
			foreach (MonoBehaviour m in Live<MonoBehaviour>())
				Begin(m);
			NavMeshAgent.MoveAll();
			Physics.Triggers();
			Each("Update");
			foreach (Coroutine c in coroutines.ToList())
				if (coroutines.Contains(c) && c.frame < frameCount && Time.time >= c.resumeAt)
					Run(c.owner, "coroutine", c.Step);
			Each("LateUpdate");
			Each("OnGUI");
			foreach (var d in destroyAt.ToList())
				if (d.at <= Time.time)
				{
					destroyAt.Remove(d);
					DestroyNow((GameObject)d.obj);
				}
		}

		/// <summary>For the host: the first object of that name in the scene, active or not.</summary>
		public static GameObject FindAny(string name) => Objects().FirstOrDefault(g => g.name == name);

		internal static IEnumerable<GameObject> Objects() => roots.SelectMany(r => r.transform.Walk()).Select(t => t.gameObject);

		/// <summary>Whether Unity would call the component now: alive, enabled and on an active object.</summary>
		static bool Runs(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		internal static List<T> Live<T>() where T : Behaviour => all.OfType<T>().Where(Runs).ToList();

		static void Begin(MonoBehaviour m)
		{
			if (m.started || !Runs(m))
				return;
			m.started = true;
			Call(m, "Start");
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour m in Live<MonoBehaviour>())
			{
				if (!Runs(m))
					continue;
				Begin(m);
				Call(m, method);
			}
		}

		/// <summary>Calls a script's message method if it has one; an exception is logged and the frame goes on.</summary>
		internal static void Call(Component c, string method, params object[] args)
		{
			if (building || !(c is MonoBehaviour m))
				return;
			if (!methods.TryGetValue((c.GetType(), method), out MethodInfo info))
				methods[(c.GetType(), method)] = info = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
				Run(m, method, () => info.Invoke(c, args));
		}

		static void Run(MonoBehaviour m, string what, Action call)
		{
			try { call(); }
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				Console.WriteLine(e.GetType().Name + ": " + e.Message + " (" + m.GetType().Name + "." + what + ")");
			}
		}

		/// <summary>The object's activeInHierarchy turned to on: OnEnable or OnDisable for it and its active children.</summary>
		internal static void Notify(GameObject go, bool on)
		{
			foreach (Component c in go.components.ToList())
				if (c is Behaviour b && b.enabled)
				{
					if (!on)
						coroutines.RemoveAll(r => r.owner == c);
					Call(c, on ? "OnEnable" : "OnDisable");
				}
			foreach (Transform t in go.transform.children.ToList())
				if (t.gameObject.activeSelf)
					Notify(t.gameObject, on);
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
				return;
			if (go.activeInHierarchy)
				Notify(go, false);
			foreach (Transform t in go.transform.Walk().ToList())
			{
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components)
				{
					c.destroyed = true;
					all.Remove(c);
				}
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform); else roots.Remove(go);
		}
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1f;
	}

	public static class Application
	{
		public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine(message);
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();
		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) => rng.Next(min, max);
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}

	public static class LayerMask
	{
		/// <summary>Unity's built-in layers, then the game's own ("radarlayer", "invisiable") from slot 8 on.</summary>
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "radarlayer", "invisiable" };
		public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The host registers the builder of each scene index here.</summary>
		public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		public static void LoadScene(int sceneBuildIndex) => Engine.Load(builders[sceneBuildIndex]);
	}
}
