// A stand-in for the Unity engine, not the engine: time, input, settings, saved preferences and the
// player loop. Nothing is drawn or heard; what the player would see or hear is printed as a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public enum KeyCode { R, Escape, Q, E, F8, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6 }

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class AudioSettings {
		public static double dspTime { get { return Time.time; } }
	}

	/// <summary>The host holds keys and sets axes, as the keyboard and the head tracker would.</summary>
	public static class Input {
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}

		public static float GetAxis(string axisName) {
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}
	}

	public static class Application {
		/// <summary>Set by the host: true when it runs the game as the editor's play mode.</summary>
		public static bool isEditor { get; set; }
		public static int loadedLevel { get; internal set; }

		public static void Quit() {
			Debug.Log("Quit");
			PlayerLoop.quitting = true;
		}

		/// <summary>The load happens at the end of the frame.</summary>
		public static void LoadLevel(int index) {
			PlayerLoop.levelToLoad = index;
		}
	}

	public static class QualitySettings {
		static int level = 3;

		public static int GetQualityLevel() {
			return level;
		}

		public static void SetQualityLevel(int index, bool applyExpensiveChanges) {
			level = index;
		}
	}

	/// <summary>Saved to a file beside the program, so progress carries from one run to the next.</summary>
	public static class PlayerPrefs {
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, object>();
					if (File.Exists(file)) {
						foreach (string line in File.ReadAllLines(file)) {
							string[] parts = line.Split('\t', 3);
							prefs[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2]) : parts[2];
						}
					}
				}
				return prefs;
			}
		}

		/// <summary>0 when the key is missing or holds a string.</summary>
		public static int GetInt(string key) {
			object value;
			return Prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteAll() { Prefs.Clear(); }

		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pref in Prefs) {
				lines.Add(pref.Key + "\t" + (pref.Value is int ? "int" : "string") + "\t" + pref.Value);
			}
			File.WriteAllLines(file, lines);
		}
	}

	public static class Random {
		static readonly System.Random generator = new System.Random();

		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Resources {
		/// <summary>No assets exist here: a blank placeholder Material named after the path.</summary>
		public static Object Load(string path, Type systemTypeInstance) {
			return new Material { name = path };
		}
	}

	/// <summary>
	/// The engine's player loop, driven by the host: the running scene's objects and one frame at a
	/// time. There is no physics and no drawing; the host delivers contacts with SendMessage, after
	/// StartScripts.
	/// </summary>
	public static class PlayerLoop {
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
		internal static int levelToLoad = -1;
		public static bool quitting { get; internal set; }
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Play mode starts on an empty scene of the given level: time 0, nothing held, nothing pending.</summary>
		public static void Begin(int level) {
			Load(level);
			quitting = false;
			Time.time = 0f;
			Input.held.Clear();
			Input.axes.Clear();
		}

		static void Load(int level) {
			objects.Clear();
			destroys.Clear();
			levelToLoad = -1;
			Application.loadedLevel = level;
		}

		/// <summary>
		/// Time moves on; the scripts of every active object get Start once before their first
		/// Update, then Update, then FixedUpdate, then the animators' IK pass; then the destroys that
		/// are due and a requested level load happen. A level load empties the scene.
		/// </summary>
		public static void Frame(float seconds) {
			Time.deltaTime = seconds;
			Time.time += seconds;
			List<MonoBehaviour> scripts = StartScripts();
			foreach (string step in new[] { "Update", "FixedUpdate" }) {
				foreach (MonoBehaviour script in scripts) {
					if (script.started && script.gameObject.activeSelf) {
						Call(script, step);
					}
				}
			}
			// The animators' IK pass: each script beside an Animator gets OnAnimatorIK for layer 0.
			foreach (MonoBehaviour script in scripts) {
				Animator animator = script.GetComponent<Animator>();
				if (animator != null && script.started && script.gameObject.activeSelf) {
					animator.inIKPass = true;
					Call(script, "OnAnimatorIK", 0);
					animator.inIKPass = false;
				}
			}
			foreach (KeyValuePair<GameObject, float> destroy in destroys.ToArray()) {
				if (destroy.Value <= Time.time) {
					destroys.Remove(destroy);
					if (objects.Remove(destroy.Key)) {
						Debug.Log(destroy.Key.name + " destroyed");
					}
				}
			}
			if (levelToLoad >= 0) {
				Load(levelToLoad);
				Debug.Log("Level " + Application.loadedLevel + " loaded");
			}
		}

		/// <summary>
		/// The scripts of the scene's objects, after the active ones not yet started get Start: the
		/// engine starts a script before its first Update and before any contact reaches it.
		/// </summary>
		public static List<MonoBehaviour> StartScripts() {
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in objects) {
				foreach (Component component in go.components) {
					if (component is MonoBehaviour) {
						scripts.Add((MonoBehaviour)component);
					}
				}
			}
			foreach (MonoBehaviour script in scripts) {
				if (!script.started && script.gameObject.activeSelf) {
					script.started = true;
					Call(script, "Start");
				}
			}
			return scripts;
		}

		static void Call(MonoBehaviour script, string methodName, params object[] args) {
			MethodInfo method = Method(script.GetType(), methodName);
			if (method != null && method.GetParameters().Length == args.Length) {
				method.Invoke(script, args);
			}
		}

		internal static MethodInfo Method(Type type, string methodName) {
			string key = type.FullName + "." + methodName;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method)) {
				method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[key] = method;
			}
			return method;
		}
	}
}
