// Stand-in for the Unity engine, which hosts the game and is not rebuilt: its objects and
// components, with only the members that the game's scripts, the example and the tests use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public string name { get; set; }

		static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !Gone(o); }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || Gone(a) && Gone(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be cloned in this stub; Unity also accepts a component and
			// clones its whole object, while this cast throws.
			var source = (GameObject)original;
			// The clone is always active here, because the constructor sets activeSelf and the
			// source's value is not copied; Unity gives an inactive original an inactive clone. In
			// this engine the inactive prefabs that Scene builds therefore give active clones.
			var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			var map = new Dictionary<Object, Object> { [source] = clone };
			clone.components.Clear();
			foreach (var c in source.components) {
				var copy = c.Copy();
				map[c] = copy;
				clone.components.Add(copy);
			}
			foreach (var copy in clone.components) {
				for (var t = copy.GetType(); t != null; t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(copy) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(copy, mapped);
				if (copy is MonoBehaviour m) {
					m.started = false;
					m.routines = new List<MonoBehaviour.Routine>();
				}
			}
			clone.transform = (Transform)map[source.transform];
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static void Destroy(Object obj) { Engine.doomed.Add(obj); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
		public T GetComponent<T>() where T : Component { return (T)components.Find(c => c is T); }
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public Collider collider { get { return GetComponent<Collider>(); } }
		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SetActive(bool value) {
			activeSelf = value;
			if (!value) foreach (var m in GetComponents<MonoBehaviour>()) m.routines.Clear();
		}

		public static GameObject Find(string name) { return Engine.objects.Find(o => o.activeSelf && o.name == name); }

		public void SendMessage(string methodName, object value = null) {
			if (!Broadcast(methodName, value)) System.Console.Error.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
		}

		internal bool Broadcast(string methodName, object value) {
			bool found = false;
			foreach (var m in GetComponents<MonoBehaviour>()) found |= m.Call(methodName, value);
			return found;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal class Routine {
			public IEnumerator steps;
			public object wait;
			public float since;
			public int frame;
		}

		internal bool started;
		internal List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

		MethodInfo Method(string methodName) {
			var key = (GetType(), methodName);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method;
		}

		internal bool Call(string methodName, object value = null) {
			var method = Method(methodName);
			if (method == null) return false;
			try {
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 1 ? new[] { value } : null, null);
			}
			catch (System.Exception e) {
				System.Console.Error.WriteLine(e);
			}
			return true;
		}

		public void StartCoroutine(string methodName) {
			var routine = new Routine { steps = (IEnumerator)Method(methodName).Invoke(this, null) };
			routines.Add(routine);
			Step(routine);
		}

		internal void Resume() {
			foreach (var r in routines.ToArray())
				if (r.frame < Engine.frame && !(r.wait is WaitForSeconds w && Time.time < r.since + w.seconds)) Step(r);
		}

		void Step(Routine r) {
			bool more = false;
			try {
				more = r.steps.MoveNext();
			}
			catch (System.Exception e) {
				System.Console.Error.WriteLine(e);
			}
			if (!more) {
				routines.Remove(r);
				return;
			}
			r.wait = r.steps.Current;
			r.since = Time.time;
			r.frame = Engine.frame;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;
		internal bool Touches(Vector3 point, float reach) { return (transform.position - point).magnitude <= radius + reach; }
	}

	public class Material {
		public Color color = new Color(1, 1, 1, 1);
		public Texture2D mainTexture;
	}

	public class Texture2D : Object {
		public byte[] bytes;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer {
	}

	public class Camera : Behaviour {
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		public static Camera main {
			get {
				foreach (var o in Engine.objects) {
					var c = o.GetComponent<Camera>();
					if (o.activeSelf && o.tag == "MainCamera" && c && c.enabled) return c;
				}
				return null;
			}
		}

		/// <summary>
		/// Unlike Unity, this ignores the camera's rotation, rect and projection. It maps as an
		/// unrotated orthographic view over the whole screen, and z is the plain world z offset
		/// rather than the depth along the camera's view.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			var d = position - transform.position;
			float pixels = Screen.height / (2 * orthographicSize);
			return new Vector3(Screen.width / 2f + d.x * pixels, Screen.height / 2f + d.y * pixels, d.z);
		}
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true once set, because no clip plays out here; in Unity it returns to
		/// false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}
}
