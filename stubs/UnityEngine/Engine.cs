// A stand-in for Unity's engine: time, input, levels, the log, and the player loop that a host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	// The mouse, set by the host.
	public static class Input {
		internal static bool held, down;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Engine.nextLevel = name; }
		public static void LoadLevel(int index) { LoadLevel(Engine.scenes[index].Key); }
		public static void Quit() {
			Engine.quit = true;
			Console.WriteLine("Quit");
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// The player loop: scenes built by the host, frames of fixedDeltaTime, messages sent as Unity sends them.
	public static class Engine {
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string nextLevel;
		static int frame;
		public static bool quit { get; internal set; }

		// Scenes in build order; the first one is loaded first.
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static GameObject[] Live() { return objects.FindAll(o => o.live).ToArray(); }

		// Clears every object, loads the first scene and plays its first frame.
		public static void Start() {
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			doomed.Clear();
			nextLevel = null;
			routines.Clear();
			Physics.Reset();
			Time.timeScale = 1;
			Random.source = new System.Random(1);
			quit = false;
			Load(scenes[0].Key);
			Frame();
		}

		// Presses the mouse at a screen point for one frame, then releases it for one.
		public static void Tap(Vector3 screenPoint) {
			Input.mousePosition = screenPoint;
			Input.held = Input.down = true;
			Frame();
			Input.held = Input.down = false;
			Frame();
		}

		public static void Run(float seconds) {
			for (int n = (int)Math.Round(seconds / Time.fixedDeltaTime); n > 0 && !quit; n--) Frame();
		}

		public static void Frame() {
			frame++;
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Each(mb => !mb.awoken, mb => {
				mb.awoken = true;
				Call(mb, "Awake");
				Call(mb, "Main");
			});
			Each(mb => mb.enabled && !mb.started, mb => {
				mb.started = true;
				Call(mb, "Start");
			});
			if (Time.timeScale > 0) {
				Each(mb => mb.enabled && mb.started, mb => Call(mb, "FixedUpdate"));
				Physics.Step();
			}
			Each(mb => mb.enabled && mb.started, mb => Call(mb, "Update"));
			foreach (Routine r in routines.ToArray()) {
				if (r.owner == null || !r.owner.gameObject.live) routines.Remove(r);
				else if (r.frame != frame && (r.wait -= Time.deltaTime) <= 1e-4f && !Advance(r)) routines.Remove(r);
			}
			GUI.drawn.Clear();
			Each(mb => mb.enabled && mb.started, mb => Call(mb, "OnGUI"));
			foreach (GameObject go in Live()) {
				AudioSource source = go.GetComponent(typeof(AudioSource)) as AudioSource;
				if (source != null && source.isPlaying) source.time += Time.deltaTime;
			}
			foreach (Object o in doomed.ToArray()) DestroyNow(o);
			doomed.Clear();
			if (nextLevel != null) {
				string level = nextLevel;
				nextLevel = null;
				Load(level);
			}
		}

		static void Each(Predicate<MonoBehaviour> when, Action<MonoBehaviour> send) {
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && go.live && when(mb)) send(mb);
				}
		}

		// Destroys every object that DontDestroyOnLoad does not keep, and builds the scene.
		static void Load(string name) {
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) {
				Debug.Log("Level '" + name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!Kept(go)) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			Console.WriteLine("Loaded " + name);
			scenes[index].Value();
		}

		static bool Kept(GameObject go) { return go.kept || go.transform.parent != null && Kept(go.transform.parent.gameObject); }

		static void DestroyNow(Object o) {
			o.destroyed = true;
			if (o is Component c) c.gameObject.components.Remove(c);
			if (!(o is GameObject go)) return;
			foreach (Transform child in go.transform) DestroyNow(child.gameObject);
			foreach (Component part in go.components) part.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body, frame = frame };
			if (Advance(r)) routines.Add(r);
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its scaled time.
		static bool Advance(Routine r) {
			try {
				if (!r.body.MoveNext()) return false;
			} catch (Exception e) {
				Report(e, r.owner, r.body.GetType().Name);
				return false;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wait = wait == null ? 0 : wait.seconds;
			return true;
		}

		// Calls a message by reflection, with the argument when the method takes one; false when there is none.
		internal static bool Call(MonoBehaviour mb, string name, object argument = null) {
			MethodInfo method;
			if (!methods.TryGetValue((mb.GetType(), name), out method)) {
				method = Array.Find(mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
					m => m.Name == name && m.GetParameters().Length <= 1);
				methods[(mb.GetType(), name)] = method;
			}
			if (method == null) return false;
			try {
				method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { argument });
			} catch (Exception e) {
				Report(e, mb, name);
			}
			return true;
		}

		// As in Unity, a script's exception is logged and the game goes on.
		static void Report(Exception e, MonoBehaviour mb, string where) {
			Exception cause = e.InnerException ?? e;
			Debug.Log(cause.GetType().Name + ": " + cause.Message + " (" + mb.GetType().Name + "." + where + ")");
		}
	}
}
