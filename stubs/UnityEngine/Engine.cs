// Stands in for the Unity engine (Unity 4 API), which can't be had here: the frame loop, time, input,
// saved settings and the host's messages, with only what the game's scripts call.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine {

	/// <summary>What the engine does for a scene: starts it once its fields are wired, then runs its
	/// frames. Not part of Unity's API; the start program and the tests drive the game through it.</summary>
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static bool playing;

		/// <summary>Empties the scene and what the game saved or was given as input.</summary>
		public static void Clear() {
			scene.Clear();
			doomed.Clear();
			playing = false;
			Physics.touching.Clear();
			PlayerPrefs.DeleteAll();
			Input.axes.Clear();
			Input.mouseButtons = new bool[3];
			Input.touches.Clear();
			RenderSettings.fog = false;
		}

		/// <summary>Takes an object out of the scene to serve as a prefab for Instantiate.</summary>
		public static GameObject Prefab(GameObject go) {
			foreach (GameObject g in go.Tree())
				scene.Remove(g);
			return go;
		}

		/// <summary>Awake for the objects in the scene, whose fields are wired.</summary>
		public static void Play() {
			playing = true;
			foreach (GameObject g in scene.ToArray())
				g.Enter();
		}

		/// <summary>One frame of 0.02 s in Unity's order.</summary>
		public static void Frame() {
			Send("FixedUpdate");
			Physics.Step();
			Send("Update");
			Send("LateUpdate");
			foreach (GameObject go in doomed.Distinct().ToArray()) {
				foreach (GameObject g in go.Tree().ToArray()) {
					g.destroyed = true;
					g.components.ForEach(c => c.destroyed = true);
					scene.Remove(g);
				}
				go.transform.parent = null;
			}
			doomed.Clear();
		}

		internal static bool Live(MonoBehaviour m) { return m.enabled && m.gameObject.activeInHierarchy; }

		static void Send(string message) {
			foreach (MonoBehaviour m in Behaviours().Where(m => !m.started)) {
				m.started = true;
				m.Send("Start");
			}
			foreach (MonoBehaviour m in Behaviours())
				if (Live(m))
					m.Send(message);
		}

		static MonoBehaviour[] Behaviours() {
			return scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(Live).ToArray();
		}
	}

	public static class Time {
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Debug {
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public enum SystemLanguage { English, Russian, Unknown }

	public static class Application {
		public static bool isEditor { get { return false; } }
		public static SystemLanguage systemLanguage {
			get {
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) {
					case "ru": return SystemLanguage.Russian;
					case "en": return SystemLanguage.English;
					default: return SystemLanguage.Unknown;
				}
			}
		}
	}

	public static class RenderSettings {
		public static bool fog;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) {
			int value;
			ints.TryGetValue(key, out value);
			return value;
		}
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	/// <summary>The start program and the tests set axes, mouse buttons and fingers as a keyboard,
	/// mouse or touch screen would.</summary>
	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool[] mouseButtons = new bool[3];
		public static List<Touch> touches = new List<Touch>();

		public static float GetAxis(string axisName) {
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}
		public static bool GetMouseButton(int button) { return mouseButtons[button]; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}
}
