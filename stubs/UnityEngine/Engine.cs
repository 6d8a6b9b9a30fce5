// Stand-in for the Unity engine, which hosts the game and is not rebuilt: the frame loop that the
// host drives, and the engine's static services, with only the members that the game uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// The host's side: it runs frames and presses buttons. Each frame starts new behaviours, then
	/// runs Update, coroutines, trigger events and LateUpdate, and carries out the frame's Destroy calls.
	/// </summary>
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static int frame;
		internal static readonly List<Object> doomed = new List<Object>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Reset() {
			objects.Clear();
			doomed.Clear();
			touching.Clear();
			frame = 0;
			quit = false;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Screen.showCursor = true;
			Screen.lockCursor = false;
			Input.pressed.Clear();
			Input.down.Clear();
		}

		public static void Press(string buttonName) { Input.pressed.Add(buttonName); }

		public static void Frame(float seconds) {
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += seconds;
			Input.down = Input.pressed;
			Input.pressed = new HashSet<string>();
			var colliders = Colliders();
			foreach (var b in Live()) if (!b.started) {
				b.started = true;
				b.Call("Start");
			}
			foreach (var b in Live()) if (b.started) b.Call("Update");
			foreach (var b in Live()) b.Resume();
			Triggers(colliders);
			foreach (var b in Live()) if (b.started) b.Call("LateUpdate");
			foreach (var o in doomed) {
				o.destroyed = true;
				if (!(o is GameObject g)) continue;
				objects.Remove(g);
				foreach (var c in g.components) c.destroyed = true;
				foreach (var m in g.GetComponents<MonoBehaviour>()) m.routines.Clear();
			}
			doomed.Clear();
		}

		static List<MonoBehaviour> Live() {
			return objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		internal static List<Collider> Colliders() {
			return objects.Where(o => o.activeSelf).Select(o => o.collider).Where(c => c && c.enabled).ToList();
		}

		/// <summary>
		/// Colliders of objects made during this frame join in the next, after their Start.
		/// </summary>
		static void Triggers(List<Collider> colliders) {
			var now = new HashSet<(Collider, Collider)>();
			colliders = colliders.FindAll(c => c.enabled && c.gameObject.activeSelf);
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (!(a.isTrigger || b.isTrigger) || !a.Touches(b.transform.position, b.radius)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					a.gameObject.Broadcast("OnTriggerEnter", b);
					b.gameObject.Broadcast("OnTriggerEnter", a);
				}
			touching = now;
		}
	}

	public static class Time {
		public static float time, deltaTime, realtimeSinceStartup, timeScale = 1;
	}

	public static class Input {
		internal static HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>();
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
	}

	public static class Physics {
		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return Engine.Colliders().Where(c => c.Touches(position, radius)).ToArray();
		}
		public static bool CheckSphere(Vector3 position, float radius) { return OverlapSphere(position, radius).Length > 0; }
	}

	public static class Screen {
		public static int width = 800, height = 600;
		public static bool showCursor = true, lockCursor;
	}

	public static class Application {
		public static string dataPath = "";
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() {
			Console.WriteLine("Quit");
			Engine.quit = true;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Reads a file:// URL at once; texture holds the file's bytes undecoded.
	/// </summary>
	public class WWW {
		public Texture2D texture;
		public string error;

		public WWW(string url) {
			try {
				string path = new Uri(url).LocalPath;
				texture = new Texture2D { name = Path.GetFileName(path), bytes = File.ReadAllBytes(path) };
			}
			catch (Exception e) {
				error = e.Message;
			}
		}
	}

	public class ExecuteInEditMode : Attribute {
	}

	public class RequireComponent : Attribute {
		public RequireComponent(Type type) { }
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
}
