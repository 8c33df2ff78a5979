// Stand-in for the Unity engine, not the engine: objects, scripts and the frame that runs them, only as far as the game's scripts, the example and the tests call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Copies keep Awake and Start until the next runFrame, unlike Unity, which calls Awake on
		/// an active copy during Instantiate.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			copy((GameObject)original, map);
			foreach (Object o in map.Values) {
				if (o is GameObject c) {
					c.components = c.components.ConvertAll(k => (Component)map[k]);
				}
				if (o is MonoBehaviour m) {
					m.awoken = m.started = false;
				}
				for (Type t = o.GetType(); t != null; t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue(o) is Object v && map.ContainsKey(v)) {
							f.SetValue(o, map[v]);
						}
					}
				}
			}
			GameObject g = (GameObject)map[original];
			g.transform.parent = null;
			g.transform.position = position;
			return g;
		}

		static void copy(GameObject g, Dictionary<Object, Object> map) {
			// The children are listed before any copy is added, as the copies still point at g until the end.
			List<Transform> children = g.transform.children;
			GameObject c = (GameObject)g.MemberwiseClone();
			map[g] = c;
			Engine.objects.Add(c);
			foreach (Component k in g.components) {
				map[k] = (Object)k.MemberwiseClone();
			}
			children.ForEach(t => copy(t.gameObject, map));
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o) {
			// Only a GameObject can be destroyed here. A component gives an InvalidCastException,
			// unlike Unity, which removes just that component.
			Engine.destroyed.Add((GameObject)o);
		}

		public static T FindObjectOfType<T>() {
			List<T> found = Engine.all<T>();
			return found.Count > 0 ? found[0] : default;
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T t) {
					return t;
				}
			}
			return default;
		}

		public void SetActive(bool value) {
			// Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity.
			activeSelf = value;
		}

		public static GameObject Find(string name) {
			return Engine.all<Transform>().Find(t => t.gameObject.name == name)?.gameObject;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.start(this, routine);
		}
	}

	/// <summary>Position only: rotation is kept as angles and moves no child.</summary>
	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		internal List<Transform> children => Engine.objects.FindAll(g => g.transform.parent == this).ConvertAll(g => g.transform);
		public int childCount => children.Count;

		public Transform GetChild(int index) {
			return children[index];
		}

		public void Translate(float x, float y, float z) {
			localPosition += new Vector3(x, y, z);
		}

		public void Rotate(float x, float y, float z) {
			eulerAngles += new Vector3(x, y, z);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>Runs the engine's frames in place of the engine.</summary>
	public static class Engine {
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float until;
		}

		const float fixedStep = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static int frame;
		internal static float time;
		static float fixedTime;

		internal static List<T> all<T>() {
			var found = new List<T>();
			foreach (GameObject g in objects) {
				if (g.activeInHierarchy) {
					found.AddRange(g.components.FindAll(c => c is T).ConvertAll(c => (T)(object)c));
				}
			}
			return found;
		}

		/// <summary>Runs one frame of the given length: Awake, Start, the fixed steps with physics, Update, the coroutines, then what ends a frame.</summary>
		public static void runFrame(float seconds) {
			frame++;
			time += seconds * Time.timeScale;
			fixedTime += seconds * Time.timeScale;
			List<MonoBehaviour> scripts = all<MonoBehaviour>();
			foreach (MonoBehaviour s in scripts.FindAll(s => !s.awoken)) {
				s.awoken = true;
				send(s, "Awake");
			}
			foreach (MonoBehaviour s in scripts.FindAll(s => s.enabled && !s.started)) {
				s.started = true;
				send(s, "Start");
			}
			while (fixedTime >= fixedStep) {
				fixedTime -= fixedStep;
				Time.deltaTime = fixedStep;
				scripts.ForEach(s => send(s, "FixedUpdate"));
				physics();
			}
			Time.deltaTime = seconds * Time.timeScale;
			scripts.ForEach(s => send(s, "Update"));
			foreach (Routine r in routines.ToArray()) {
				// A coroutine on a deactivated object keeps running while the object exists,
				// unlike Unity, which stops coroutines when their object is deactivated.
				if (!objects.Contains(r.owner.gameObject) || r.frame < frame && time >= r.until && !step(r)) {
					routines.Remove(r);
				}
			}
			destroyed.ForEach(remove);
			destroyed.Clear();
			if (SceneManagement.SceneManager.loading != null) {
				objects.Clear();
				routines.Clear();
				touching.Clear();
				SceneManagement.SceneManager.scenes[SceneManagement.SceneManager.loading]();
				SceneManagement.SceneManager.loading = null;
			}
		}

		static void send(Component c, string message, params object[] args) {
			if (c is MonoBehaviour s && s.enabled && s.gameObject.activeInHierarchy) {
				s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(s, args);
			}
		}

		static void physics() {
			foreach (Rigidbody2D b in all<Rigidbody2D>()) {
				b.transform.position += new Vector3(b.velocity.x, b.velocity.y) * fixedStep;
			}
			List<Collider2D> colliders = all<Collider2D>();
			var now = new HashSet<(Collider2D, Collider2D)>();
			foreach (Collider2D a in colliders) {
				foreach (Collider2D b in colliders) {
					// Any two overlapping active colliders send OnTriggerEnter2D to both sides,
					// even with no Rigidbody2D or trigger flag, unlike Unity, which needs a
					// Rigidbody2D on one of them.
					if (a != b && a.overlaps(b) && now.Add((a, b)) && !touching.Contains((a, b))) {
						a.gameObject.components.ForEach(c => send(c, "OnTriggerEnter2D", b));
					}
				}
			}
			touching = now;
		}

		internal static void start(MonoBehaviour owner, IEnumerator body) {
			var r = new Routine { owner = owner, body = body };
			if (step(r)) {
				routines.Add(r);
			}
		}

		static bool step(Routine r) {
			if (!r.body.MoveNext()) {
				return false;
			}
			r.frame = frame;
			r.until = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
			return true;
		}

		static void remove(GameObject g) {
			g.transform.children.ForEach(t => remove(t.gameObject));
			objects.Remove(g);
		}
	}
}
