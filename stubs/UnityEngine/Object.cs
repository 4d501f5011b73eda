// Stands in for the Unity engine (Unity 4 API), which can't be had here: the object model, with only
// what the game's scripts call. Rotation is kept as Euler angles and is not handed on to children.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name { get; set; }
		internal bool destroyed;

		// A destroyed object compares equal to null and is false, as in Unity.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Only game objects are destroyed by the game; they go at the end of the frame.</summary>
		public static void Destroy(Object obj) { Engine.doomed.Add((GameObject)obj); }

		/// <summary>Copies a game object with its components and children, named "name(Clone)".
		/// Fields that point into the original point into the copy, as in Unity.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)original).Copy(map);
			copy.name = original.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>())
				for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object o = f.GetValue(c) as Object, n;
						if (!ReferenceEquals(o, null) && map.TryGetValue(o, out n))
							f.SetValue(c, n);
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Enter();
			return copy;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null && Engine.playing && activeInHierarchy)
				m.Awaken();
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// Neither this nor setting enabled sends OnEnable or OnDisable here, unlike Unity; turning
		/// an object off calls nothing at all.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
			if (value)
				Enter();
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		internal IEnumerable<GameObject> Tree() {
			return new[] { this }.Concat(transform.children.ToArray().SelectMany(c => c.gameObject.Tree()));
		}

		/// <summary>Awake comes at once to what becomes active once the scene plays.</summary>
		internal void Enter() {
			if (Engine.playing)
				foreach (GameObject g in Tree().Where(g => g.activeInHierarchy).ToArray())
					foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray())
						m.Awaken();
		}

		internal GameObject Copy(Dictionary<Object, Object> map) {
			var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.position = transform.position;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (Component c in components.Where(c => !(c is Transform))) {
				// MemberwiseClone copies every field, private ones too, and the remap in
				// Instantiate skips arrays and lists. Unity copies only serialized fields and also
				// remaps references inside arrays.
				Component k = c.Clone();
				k.gameObject = copy;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy(map).transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component {
			return gameObject.Tree().SelectMany(g => g.components.OfType<T>()).ToArray();
		}
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		internal Component Clone() {
			var c = (Component)MemberwiseClone();
			c.awoken = c.started = false;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal void Awaken() {
			if (!awoken) {
				awoken = true;
				Send("Awake");
			}
		}

		/// <summary>Calls the message method of that name, public or not, if the script has one.</summary>
		internal void Send(string message, params object[] args) {
			MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// An exception thrown by a message leaves this call and stops the frame, where Unity
			// logs it and goes on with the other scripts.
			if (m != null)
				m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class Transform : Component {
		Vector3 pos, euler;
		Transform par;
		internal List<Transform> children = new List<Transform>();

		/// <summary>Children move with their parent.</summary>
		public Vector3 position {
			get { return pos; }
			set {
				Vector3 move = value - pos;
				pos = value;
				foreach (Transform c in children)
					c.position += move;
			}
		}
		public Vector3 eulerAngles {
			get { return euler; }
			set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
		public Quaternion rotation { get { return Quaternion.Euler(euler.x, euler.y, euler.z); } set { eulerAngles = value.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		/// <summary>The object keeps its place in the world; null detaches it.</summary>
		public Transform parent {
			get { return par; }
			set {
				if (par != null)
					par.children.Remove(this);
				par = value;
				if (par != null)
					par.children.Add(this);
			}
		}

		/// <summary>
		/// Only a direct child's exact name matches; Unity also takes a path such as "a/b".
		/// </summary>
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }

		static float Wrap(float angle) { return (angle % 360 + 360) % 360; }
	}

	public class Light : Behaviour { }
	public class Camera : Behaviour { }
	public class MeshRenderer : Component { }
	public class AudioClip : Object { }
	public class ParticleSystem : Component { public Color startColor; }
	public class ParticleEmitter : Component { public bool emit; }

	public class Rigidbody : Component {
		public bool isKinematic, freezeRotation;
		public float maxAngularVelocity, angularDrag, drag;
	}

	public class AudioSource : Behaviour {
		public bool mute;
		/// <summary>
		/// No sound plays; the clip's name is printed unless mute is set.
		/// </summary>
		public void PlayOneShot(AudioClip clip) {
			if (!mute)
				Debug.Log("Sound: " + clip.name);
		}
	}
}
