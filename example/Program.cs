/*
 * Runs the game without a display, driven by a text script. Main builds the scene, then passes
 * each input line to Run until input ends or Engine.quit is set. Any exception is printed as an
 * error line, so one bad command does not end the run. Run splits the line on spaces, looks up the
 * object named by the second word and applies the verb to it; wait advances the engine in 1/60 s
 * frames. Show and Format print state by reflection over public fields.
 */
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds the scene, then plays it from commands read one a line from standard input
/// until it ends or the game quits. README lists the commands.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		// Printing with the invariant culture writes a dot in numbers such as
		// Time.time.ToString("F2"), whatever the machine's settings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scene.Build(args.Length > 0 ? args[0] : System.AppContext.BaseDirectory);
		string line;
		while (!Engine.quit && (line = System.Console.ReadLine()) != null) {
			try {
				Run(line);
			}
			catch (System.Exception e) {
				System.Console.WriteLine("error: " + e.Message);
			}
		}
	}

	public static void Run(string line) {
		var a = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		// OrderBy on !activeSelf sorts false first and keeps the list order otherwise. With
		// several objects of one name, an active one, such as a live clone, wins over an inactive
		// prefab.
		var o = a.Length > 1 ? Engine.objects.Where(g => g.name == a[1]).OrderBy(g => !g.activeSelf).FirstOrDefault() : null;
		// wait and press take a number or a button name rather than an object, so they skip this
		// check.
		if (o == null && a.Length > 1 && a[0] != "wait" && a[0] != "press") {
			System.Console.WriteLine("no object " + a[1]);
			return;
		}
		switch (a[0]) {
		case "wait":
			// Seconds are rounded to whole 60 Hz frames: 0.05 gives 3 frames and 0.02 gives 1 (1.2
			// rounded). The loop stops early once the game quits.
			for (int i = (int)System.Math.Round(Number(a[1]) * 60); i > 0 && !Engine.quit; i--) Engine.Frame(1 / 60f);
			break;
		case "press":
			Engine.Press(a[1]);
			break;
		case "send":
			// A fourth word is parsed as a bool argument, as in "send Code MuteMusic false"; an
			// unparsable word throws, and Main prints it as an error.
			if (a.Length > 3) o.SendMessage(a[2], bool.Parse(a[3]));
			else o.SendMessage(a[2]);
			break;
		case "mouse":
			// Only an object with an enabled collider gets mouse events, so a renderer that
			// Scene.Shown built hidden gets none.
			if (o.collider && o.collider.enabled) o.SendMessage("OnMouse" + a[2]);
			break;
		case "move":
			o.transform.position = new Vector3(Number(a[2]), Number(a[3]), Number(a[4]));
			break;
		case "turn":
			o.transform.rotation = Quaternion.Euler(Number(a[2]), Number(a[3]), Number(a[4]));
			break;
		case "show":
			if (a.Length > 1) Show(o);
			else Show();
			break;
		default:
			System.Console.WriteLine("unknown command: " + a[0]);
			break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Show() {
		System.Console.WriteLine("time " + Time.time.ToString("F2") + " timeScale " + Time.timeScale + " cursor " + (Screen.showCursor ? "shown" : "hidden") + (Screen.lockCursor ? " locked" : " free"));
		foreach (var g in Engine.objects.Where(g => g.activeSelf)) System.Console.WriteLine(g.name + " " + g.transform.position);
	}

	static void Show(GameObject g) {
		System.Console.WriteLine(g.name + (g.activeSelf ? " active " : " inactive ") + g.transform.position);
		foreach (var c in g.GetComponents<Component>()) {
			System.Console.WriteLine("  " + c.GetType().Name);
			foreach (var f in c.GetType().GetFields()) System.Console.WriteLine("    " + f.Name + " = " + Format(f.GetValue(c)));
		}
	}

	static string Format(object v) {
		switch (v) {
		case null: return "null";
		// Components print as their object's name; a destroyed one prints null through the
		// engine's bool conversion.
		case Component c: return c ? c.gameObject.name : "null";
		case Object o: return o ? o.name : "null";
		// Strings are matched before IEnumerable so they print whole rather than as a list of
		// characters.
		case string or System.ValueType: return v.ToString();
		case IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
		// Any other object prints as its public fields in braces, each formatted by these same
		// rules.
		default: return "{" + string.Join(", ", v.GetType().GetFields().Select(f => f.Name + " = " + Format(f.GetValue(v)))) + "}";
		}
	}
}
