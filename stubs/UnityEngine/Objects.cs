// Stand-in for the Unity engine's scene objects: GameObjects with their components, the transform
// hierarchy, Instantiate and Destroy, and the plain components the game reaches (rigidbody, box
// collider, light, sound, particles, sprites). The player loop that runs them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object {
		public virtual string name { get; set; }

		public override string ToString() => name;

		// Clones the whole hierarchy; references inside it point at the clone.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var clones = new Dictionary<Object, Object>();
			GameObject copy = source.Copy(null, clones);
			foreach (Component c in clones.Values.OfType<Component>()) {
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue(c) is Object o && clones.TryGetValue(o, out Object clone)) {
							f.SetValue(c, clone);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)clones[original];
		}

		// Removes the object and its children from the scene.
		public static void Destroy(GameObject obj) {
			// Removes at once, children included. Unity's Destroy also takes components and waits
			// until after the current frame's Update loop.
			obj.Remove();
		}

		// Components of type T on active objects.
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		// Given typeof(RectTransform), the object is a UI object.
		public GameObject(string name, params Type[] components) {
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

		Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value) {
			// Only sets the flag. Unity also sends OnEnable or OnDisable to the object's
			// behaviours.
			activeSelf = value;
		}

		public void SetActiveRecursively(bool state) {
			activeSelf = state;
			foreach (Transform child in transform.children) {
				child.gameObject.SetActiveRecursively(state);
			}
		}

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> clones) {
			var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			clones[this] = copy;
			copy.components.Clear();
			foreach (Component c in components) {
				clones[c] = copy.Attach(c.Clone());
			}
			copy.transform = (Transform)clones[transform];
			copy.transform.parent = parent;
			foreach (Transform child in transform.children) {
				child.gameObject.Copy(copy.transform, clones);
			}
			return copy;
		}

		internal void Remove() {
			destroyed = true;
			Engine.objects.Remove(this);
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.Remove();
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public override string name {
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal virtual Component Clone() => (Component)MemberwiseClone();
	}

	public class Transform : Component {
		Transform _parent;
		Quaternion _localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;

		// Keeps the local position: the host sets a parent before placing the child.
		public Transform parent {
			get => _parent;
			// Unity's parent setter instead keeps the world position by changing the local one.
			set {
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
			}
		}

		public Transform root => _parent == null ? this : _parent.root;

		public Vector3 position {
			get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
			set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
		}

		public Quaternion rotation {
			get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
			set => _localRotation = _parent == null ? value.normalized : Quaternion.Inverse(_parent.rotation) * value.normalized;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward => rotation * Vector3.forward;

		public Transform GetChild(int index) => children[index];

		public void Rotate(Vector3 eulers) {
			_localRotation = _localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		internal override Component Clone() {
			var t = (Transform)base.Clone();
			t._parent = null;
			t.children = new List<Transform>();
			return t;
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}

	public class Behaviour : Component {
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}

		public static void print(object message) {
			Debug.Log(message);
		}

		internal override Component Clone() {
			var b = (MonoBehaviour)base.Clone();
			b.started = false;
			return b;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute {
		public readonly string menuItem;

		public ContextMenu(string itemName) {
			menuItem = itemName;
		}
	}

	// Mass 1; a sleeping body stays put until its velocity is set or a force is added.
	public class Rigidbody : Component {
		Vector3 _velocity, _force;
		bool _sleeping;
		public bool useGravity = true;

		public Vector3 velocity {
			get => _velocity;
			set {
				_velocity = value;
				_sleeping = false;
			}
		}

		public void Sleep() {
			_velocity = Vector3.zero;
			_sleeping = true;
		}

		public void AddForce(Vector3 force) {
			_force = _force + force;
			_sleeping = false;
		}

		internal void Step(float dt) {
			if (_sleeping) {
				return;
			}
			_velocity = _velocity + (_force + (useGravity ? new Vector3(0f, -9.81f, 0f) : Vector3.zero)) * dt;
			_force = Vector3.zero;
			transform.position = transform.position + _velocity * dt;
		}
	}

	// A box of the given size, centred on its object and kept upright.
	public class Collider : Component {
		public Vector3 size = new Vector3(1f, 1f, 1f);
		public bool isTrigger;

		internal bool Overlaps(Collider other) {
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) * 2f < size.x + other.size.x
				&& Math.Abs(a.y - b.y) * 2f < size.y + other.size.y
				&& Math.Abs(a.z - b.z) * 2f < size.z + other.size.z;
		}
	}

	public class Light : Behaviour {
	}

	public class AudioSource : Behaviour {
		/// <summary>
		/// Only logs the object's name, where Unity plays the assigned clip.
		/// </summary>
		public void Play() {
			Debug.Log("sound: " + name);
		}
	}

	public class AudioListener : Behaviour {
		public static float volume = 1f;
	}

	public class ParticleSystem : Component {
		/// <summary>
		/// Only logs, where Unity stops the particles from being emitted.
		/// </summary>
		public void Stop() {
			Debug.Log("particles stop: " + name);
		}
	}

	public class Sprite : Object {
	}

	public static class Resources {
		// Finds the file Resources/path (any extension) beside the program, else null.
		public static T Load<T>(string path) where T : Object, new() {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			return Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0 ? new T { name = path } : null;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}
}
