// Stand-in for the Unity engine (not the engine itself): only the members that this game's scripts
// call, run on a plain frame loop with no rendering, physics or real audio. Engine is the
// stand-in's own entry point: the start program and the tests register scenes and run frames with it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SmartLocalization { }
namespace UnityEngine.SocialPlatforms { }

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color Lerp(Color from, Color to, float t)
		{
			t = Mathf.Min(Mathf.Max(t, 0f), 1f);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }
		/// <summary>
		/// Only GameObjects can be destroyed here: passing a component fails the cast and throws
		/// InvalidCastException, whereas Unity's Destroy removes just that component from its
		/// object.
		/// </summary>
		public static void Destroy(Object obj) { Engine.doomed.Add((GameObject)obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			Transform t = target is GameObject ? ((GameObject)target).transform : ((Component)target).transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.kept = true;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			this.components.Add(transform);
			Engine.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value)
		{
			active = value;
			Engine.Refresh(this);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Refresh(this);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject g, List<T> found)
		{
			if (!g.activeInHierarchy) return;
			found.AddRange(g.components.OfType<T>());
			foreach (Transform child in g.transform) Collect(child.gameObject, found);
		}

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		/// <summary>
		/// Matches the exact name only, while Unity's Find also reads a name containing slashes as
		/// a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo m = Engine.Method(b.GetType(), methodName);
				if (m == null) continue;
				received = true;
				Engine.Call(b, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Collider collider { get { return gameObject.collider; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}
		internal virtual void Tick() { }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		/// <summary>
		/// These are Euler angles stored as given, not a real rotation, so reading them back
		/// returns the set values unchanged, whereas Unity returns angles normalized to the range 0
		/// to 360.
		/// </summary>
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		/// <summary>
		/// Only parent offsets are added, so a parent's rotation and scale are ignored, unlike
		/// Unity, which applies both to the world position.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 keep = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = keep;
				Engine.Refresh(gameObject);
			}
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; Engine.Refresh(gameObject); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, isOn, started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(this, routine, null); }
		public void StartCoroutine(string methodName) { Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, Engine.Method(GetType(), methodName), null), methodName); }
		public void StopCoroutine(string methodName) { Engine.StopRoutines(r => r.owner == this && r.name == methodName); }
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Routine { owner = this, name = methodName, wake = Engine.now + time }); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop is called, unlike Unity, where it turns false once the
		/// clip has finished.
		/// </summary>
		public void Play() { isPlaying = true; Engine.Print("[sound] " + name + " plays"); }
		public void PlayOneShot(AudioClip clip) { Engine.Print("[sound] " + name + " plays once"); }
		public void Stop() { isPlaying = false; Engine.Print("[sound] " + name + " stops"); }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color;
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		/// <summary>
		/// Parameters are only stored and no animation runs, so a trigger stays set rather than
		/// being reset when a transition uses it, as Unity does.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
	}

	public class Animation : Behaviour { }

	public class Collider : Component { public bool enabled = true; }

	public class CharacterController : Collider { }

	public class Rigidbody : Component { public bool isKinematic; }

	public class Material : Object { public Color color = new Color(1, 1, 1); }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = new Material[0];
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 destination;
		bool hasPath;

		public void SetDestination(Vector3 target) { destination = target; hasPath = true; }

		/// <summary>
		/// The agent moves straight toward the destination at full speed, with no nav mesh, path,
		/// acceleration or stopping distance as in Unity's agent. For example, at speed 3.5 and
		/// deltaTime 0.1 it moves 0.35 units, and it snaps onto the destination once that is 0.35
		/// or less away.
		/// </summary>
		internal override void Tick()
		{
			if (!hasPath || !enabled) return;
			Vector3 way = destination - transform.position;
			float left = Vector3.Distance(destination, transform.position), step = speed * Time.deltaTime;
			transform.position = left <= step ? destination : transform.position + way * (step / left);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static float time { get { return (float)Engine.now; } }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		/// <summary>
		/// NextDouble is below 1, so this never returns max itself, while Unity's float Range
		/// includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message + ""); }
		public static void LogError(object message) { Engine.Print("[error] " + message); }
	}

	/// <summary>Saved settings, kept in the file that Open names (none: in memory only).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		public static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path != null && File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
					values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
			// The whole file is rewritten on every set, where Unity writes PlayerPrefs to disk on
			// Save or on quit.
			if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) { return int.Parse(GetString(key, defaultValue.ToString())); }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate { }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static bool quitRequested { get; internal set; }
		public static void LoadLevel(string name) { Engine.pendingScene = name; }
		public static void OpenURL(string url) { Engine.Print("[open] " + url); }
		public static void Quit() { quitRequested = true; Engine.Print("[quit]"); }
	}

	/// <summary>The stand-in's frame loop: scripts' lifecycle, coroutines, Invoke, destroys and scene loads.</summary>
	public static class Engine
	{
		internal class Routine
		{
			internal MonoBehaviour owner;
			internal string name;
			internal IEnumerator steps;
			internal double wake;
			internal int frame;
			internal bool done;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static List<Routine> invokes = new List<Routine>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		internal static string pendingScene;
		internal static double now;
		static int frame;
		static bool building;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static GameObject[] Roots() { return objects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToArray(); }

		/// <summary>Destroys every object, kept ones too, and clears what is pending.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Kill(g);
			routines.Clear();
			invokes.Clear();
			doomed.Clear();
			pendingScene = null;
			Time.timeScale = 1f;
			Application.quitRequested = false;
		}

		internal static void Print(string line) { Console.WriteLine(line); }

		internal static MethodInfo Method(Type type, string name)
		{
			Tuple<Type, string> key = Tuple.Create(type, name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls a script's method; an exception is printed, as the engine's console would, and play goes on.</summary>
		internal static object Call(MonoBehaviour b, MethodInfo m, object[] args)
		{
			if (m == null) return null;
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		static void Call(MonoBehaviour b, string name) { Call(b, Method(b.GetType(), name), null); }

		static void Report(Exception e)
		{
			Print("[exception] " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
		}

		internal static void Refresh(GameObject g)
		{
			if (building || g == null || g.destroyed) return;
			bool active = g.activeInHierarchy;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
			{
				if (active && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
				bool on = active && b.enabled;
				if (on == b.isOn) continue;
				b.isOn = on;
				if (!active) StopRoutines(r => r.owner == b);
				Call(b, on ? "OnEnable" : "OnDisable");
			}
			foreach (Transform child in g.transform) Refresh(child.gameObject);
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps, string name)
		{
			if (steps == null) return;
			Routine r = new Routine { owner = owner, steps = steps, name = name };
			routines.Add(r);
			Step(r);
		}

		internal static void StopRoutines(Predicate<Routine> which)
		{
			foreach (Routine r in routines) if (which(r)) r.done = true;
		}

		static void Step(Routine r)
		{
			try
			{
				if (!r.steps.MoveNext()) { r.done = true; return; }
			}
			catch (Exception e) { r.done = true; Report(e); return; }
			r.frame = frame;
			// Only WaitForSeconds delays a routine. Any other yielded value, WaitForFixedUpdate or
			// a nested coroutine included, resumes it on the next frame, where Unity would wait
			// for a physics step or for the inner coroutine to end.
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.wake = wait != null ? now + wait.seconds : 0;
		}

		/// <summary>Runs one frame of the given length in seconds, scaled by Time.timeScale.</summary>
		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			List<Component> live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
			foreach (MonoBehaviour b in live.OfType<MonoBehaviour>())
				if (b.isOn && !b.started) { b.started = true; Call(b, "Start"); }
			foreach (Component c in live)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) c.Tick();
				else if (b.isOn && b.started) Call(b, "Update");
			}
			foreach (Routine i in invokes.Where(i => i.wake <= now + 1e-6).ToList())
			{
				invokes.Remove(i);
				if (i.owner) Call(i.owner, i.name);
			}
			foreach (Routine r in routines.ToList())
				if (!r.done && frame > r.frame && now >= r.wake - 1e-6) Step(r);
			routines.RemoveAll(r => r.done);
			LeanTween.update();
			foreach (GameObject g in doomed.ToList()) if (!g.destroyed) Kill(g);
			doomed.Clear();
			if (pendingScene != null) Load();
		}

		static void Load()
		{
			string scene = pendingScene;
			pendingScene = null;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(g);
			building = true;
			try { scenes[scene](); }
			finally { building = false; }
			Application.loadedLevelName = scene;
			Print("[scene] " + scene + " loaded");
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Refresh(g);
		}

		static void Kill(GameObject g)
		{
			g.active = false;
			Refresh(g);
			Bury(g);
			if (g.transform.parent != null) g.transform.parent = null;
		}

		static void Bury(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform) Bury(child.gameObject);
		}
	}
}
