// Stand-in for the Unity engine's player loop, time, input, screen and application: the host builds a
// scene, sets the input and the screen size, and calls Engine.Frame for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine {
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public double due;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static int frameCount;

		// Builds the scene of a level; set by the host.
		public static Action<int> loadScene;

		// One frame of 0.02 s scaled time: Start once, then FixedUpdate and a physics step unless time is
		// stopped, Update, the coroutines due, LateUpdate.
		public static void Frame() {
			frameCount++;
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.now += Time.deltaTime;
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && !b.started)) {
				b.started = true;
				Send(b, "Start");
			}
			if (Time.timeScale > 0f) {
				SendAll("FixedUpdate");
				Physics(Time.deltaTime);
			}
			SendAll("Update");
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner.gameObject.activeInHierarchy) {
					routines.Remove(r);
				}
				else if (r.frame < frameCount && Time.now >= r.due && !Advance(r)) {
					routines.Remove(r);
				}
			}
			SendAll("LateUpdate");
			Input.keys.Clear();
			Input.touches = new Touch[0];
		}

		// Destroys every object of the scene.
		public static void Clear() {
			foreach (GameObject g in objects.ToArray()) {
				g.Remove();
			}
			routines.Clear();
			touching.Clear();
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			var r = new Routine { owner = owner, body = body };
			if (Advance(r)) {
				routines.Add(r);
			}
		}

		static bool Advance(Routine r) {
			if (!r.body.MoveNext()) {
				return false;
			}
			r.due = Time.now + (r.body.Current is WaitForSeconds w ? w.seconds : 0f);
			r.frame = frameCount;
			return true;
		}

		static void SendAll(string message) {
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) {
				if (b.isActiveAndEnabled) {
					Send(b, message);
				}
			}
		}

		// Calls a behaviour's method by name, private or not, as Unity does.
		static void Send(Component b, string message, params object[] args) {
			b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Moves the bodies, then tells each side of a pair of boxes that begin to overlap, one of them a
		// trigger and one on a body, of the other.
		static void Physics(float dt) {
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>()) {
				rb.Step(dt);
			}
			Collider[] colliders = Object.FindObjectsOfType<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (a.transform.root == b.transform.root || !(a.isTrigger || b.isTrigger) || !a.Overlaps(b)
						|| a.transform.root.GetComponent<Rigidbody>() == null && b.transform.root.GetComponent<Rigidbody>() == null) {
						continue;
					}
					now.Add((a, b));
					if (!touching.Contains((a, b))) {
						Enter(a, b);
						Enter(b, a);
					}
				}
			}
			touching = now;
		}

		static void Enter(Collider self, Collider other) {
			foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToArray()) {
				if (b.isActiveAndEnabled && other.gameObject.activeInHierarchy) {
					Send(b, "OnTriggerEnter", other);
				}
			}
		}
	}

	public static class Time {
		internal static double now;
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time => (float)now;
	}

	public enum KeyCode {
		A,
		P,
		R,
		Escape,
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	// The host presses keys and sets touches for the next frame, and holds axes until it sets them again.
	public static class Input {
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;

		public static bool GetKey(string name) => keys.Contains(Enum.Parse<KeyCode>(name, true));
		public static bool GetKeyDown(string name) => GetKey(name);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

		public static void PressKey(KeyCode key) {
			keys.Add(key);
		}

		public static void SetAxis(string axisName, float value) {
			axes[axisName] = value;
		}
	}

	public static class Screen {
		public static int width, height;
	}

	public static class Application {
		public static int loadedLevel { get; private set; }
		public static event Action quitting;

		// Ends the current scene and has the host build the level.
		public static void LoadLevel(int index) {
			Engine.Clear();
			loadedLevel = index;
			Engine.loadScene?.Invoke(index);
		}

		public static void Quit() {
			Debug.Log("Application.Quit");
			quitting?.Invoke();
		}
	}
}
