// Stand-in for the game engine (UnityEngine): the frame loop, scene loading, time, input, saved
// preferences, log, random numbers and math. Engine is the stand-in's own driver: the example and
// the tests register the scenes and step the frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Seconds of one frame and of one physics step.</summary>
		public const float step = 0.02f;
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Timer> timers = new List<Timer>();
		internal static List<string> scenes = new List<string>();
		internal static string pending;
		internal static int loadedLevel, frameCount;
		internal static double now;
		static List<Action> builders = new List<Action>();
		static bool loading;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		internal class Timer
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public double at;
			public int frame;

			public Timer(MonoBehaviour owner, IEnumerator routine, string method, float delay) {
				this.owner = owner; this.routine = routine; this.method = method;
				at = now + delay;
				frame = frameCount;
			}
		}

		/// <summary>Registers how a scene is built; its index is the order of registration.</summary>
		public static void Register(string scene, Action build) {
			int i = scenes.IndexOf(scene);
			if (i >= 0) { builders[i] = build; return; }
			scenes.Add(scene);
			builders.Add(build);
		}

		/// <summary>Drops every object not kept by DontDestroyOnLoad and builds the scene; then its objects wake.</summary>
		public static void Load(string scene) {
			foreach (GameObject go in objects.ToArray())
				if (!go.kept && go.transform.parent == null) Object.Destroy(go);
			loadedLevel = scenes.IndexOf(scene);
			loading = true;
			try { builders[loadedLevel](); } finally { loading = false; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) Refresh(go);
		}

		/// <summary>Keeps a GameObject out of the scene, as a prefab for Instantiate.</summary>
		public static GameObject Prefab(GameObject go) {
			objects.Remove(go);
			go.inScene = false;
			return go;
		}

		public static void PressKey(KeyCode key) { keys.Add(key); }

		/// <summary>Destroys every object, kept ones too, and sets time back.</summary>
		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
			timers.Clear();
			pending = null;
			quit = false;
			Time.timeScale = 1;
		}

		/// <summary>One frame: a pending scene load, Start, a physics step unless the time scale is 0, Update, then Invoke and coroutines.</summary>
		public static void Frame() {
			if (pending != null) {
				string scene = pending;
				pending = null;
				Load(scene);
			}
			frameCount++;
			Tick(null);
			if (Time.timeScale > 0) {
				Time.deltaTime = step;
				Tick("FixedUpdate");
				foreach (Rigidbody2D body in Object.FindObjectsOfType(typeof(Rigidbody2D))) body.Step(step);
			}
			Time.deltaTime = step * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			Tick("Update");
			foreach (Timer t in timers.ToArray()) {
				if (now + 1e-6 < t.at || t.frame >= frameCount) continue;
				timers.Remove(t);
				if (!t.owner || !t.owner.gameObject.activeInHierarchy) continue;
				if (t.routine != null) Resume(t);
				else Call(t.owner, t.method, null);
			}
			keys.Clear();
		}

		/// <summary>Lets that many seconds of frames pass.</summary>
		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds / step) && !quit; i++) Frame();
		}

		static void Tick(string method) {
			foreach (GameObject go in objects.ToArray()) {
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || !b.live) continue;
					if (!b.started) {
						b.started = true;
						IEnumerator routine = Call(b, "Start", null) as IEnumerator;
						if (routine != null) b.StartCoroutine(routine);
					}
					if (method != null && b.live) Call(b, method, null);
				}
			}
		}

		internal static void Resume(Timer t) {
			if (!t.routine.MoveNext()) return;
			WaitForSeconds wait = t.routine.Current as WaitForSeconds;
			t.at = now + (wait != null ? wait.seconds : 0);
			t.frame = frameCount;
			timers.Add(t);
		}

		/// <summary>Wakes the scripts of an active object (Awake, OnEnable) and sends OnDisable to those no longer live, children too.</summary>
		internal static void Refresh(GameObject go) {
			if (loading) return;
			foreach (Component c in go.components.ToArray()) {
				Behaviour b = c as Behaviour;
				if (b == null) continue;
				if (go.activeInHierarchy && !b.awake) {
					b.awake = true;
					Call(b, "Awake", null);
				}
				bool live = go.activeInHierarchy && b.enabled;
				if (live != b.live) {
					b.live = live;
					Call(b, live ? "OnEnable" : "OnDisable", null);
				}
			}
			foreach (Transform t in go.transform.children.ToArray()) Refresh(t.gameObject);
		}

		/// <summary>Calls a script's method by name, whatever its access, with the value if it takes one.</summary>
		internal static object Call(object target, string method, object value) {
			for (Type type = target.GetType(); type != null; type = type.BaseType) {
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					int count = m.GetParameters().Length;
					if (m.Name != method || count > 1) continue;
					try {
						return m.Invoke(target, count == 0 ? null : new object[] { value });
					} catch (TargetInvocationException e) {
						ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
				}
			}
			return null;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		/// <summary>The load happens at the start of the next frame.</summary>
		public static void LoadLevel(string name) { Engine.pending = name; }
		public static void LoadLevel(int index) { Engine.pending = Engine.scenes[index]; }
		public static void Quit() { Engine.quit = true; Debug.Log("Application.Quit"); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Integer preferences, kept in a file of key=value lines.</summary>
	public static class PlayerPrefs
	{
		static string file = "playerprefs.txt";
		static Dictionary<string, int> values;

		public static string path { get { return file; } set { file = value; values = null; } }

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file)) {
							int i = line.LastIndexOf('=');
							values[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
						}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue) {
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value; Save(); }

		public static void DeleteAll() { Values.Clear(); Save(); }

		static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> p in values) lines.Add(p.Key + "=" + p.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;

		/// <summary>t is clamped to 0..1.</summary>
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Max(0, Math.Min(1, t)); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sin(float f) { return (float)Math.Sin(f); }

		/// <summary>A critically damped spring toward target over about smoothTime seconds, one frame a call.</summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime) {
			float omega = 2f / Math.Max(0.0001f, smoothTime);
			float x = omega * Time.deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float temp = (currentVelocity + omega * change) * Time.deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			return target + (change + temp) * exp;
		}
	}
}
