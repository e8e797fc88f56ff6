// The start: plays the engine's part headless, boots scene 0, prints the screen when it changes and takes typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	const float START_SECONDS = 4f;
	const float SETTLE_SECONDS = 0.2f;
	static string lastScreen = "";

	public static int Main(string[] args) {
		string data = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
		if (string.IsNullOrEmpty(data)) data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".stealth-game-host");
		Debug.sink = s => { if (Environment.GetEnvironmentVariable("GAME_LOG") == "1") Console.Error.WriteLine(s); };
		// `dev N`: the developers' scene, whose loader starts level N after its wait (the commands come before it).
		if (args.Length == 2 && args[0] == "dev") {
			Scenes.StartDev(data, int.Parse(args[1], CultureInfo.InvariantCulture));
			Run(SETTLE_SECONDS);
		} else {
			Scenes.Start(data);
			Run(START_SECONDS);
		}
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0) continue;
			if (line == "quit") break;
			try {
				Console.WriteLine(Command(line));
			} catch (Exception e) {
				Console.WriteLine("! " + (e.InnerException ?? e).Message);
			}
		}
		return 0;
	}

	// Runs frames, printing the screen each time it changes.
	public static void Run(float seconds) {
		int frames = Math.Max(1, (int)Math.Ceiling(seconds / Engine.frameStep - 1e-4));
		for (int i = 0; i < frames && !Application.quitting; i++) {
			Engine.Step();
			string now = Screen();
			if (now != lastScreen) {
				lastScreen = now;
				Console.WriteLine("--- screen ---\n" + now);
			}
		}
	}

	// The active Texts, by object name.
	public static string Screen() {
		return string.Join("\n", UnityEngine.Object.FindObjectsOfType<Text>()
			.Where(t => t.enabled && !string.IsNullOrEmpty(t.text))
			.Select(t => t.name + ": " + t.text.Replace("\n", " ")));
	}

	public static string Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string result = "ok";
		switch (words[0]) {
		case "screen":
			return Screen();
		case "wait":
			Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			return "ok";
		case "key":
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
			break;
		case "tap":
			Tap(Target(string.Join(" ", words.Skip(1)), out Vector3 at), at);
			Run(0f);	// one frame: the game sees the release
			return result;
		case "touch":
		case "drag":
		case "lift":
			Finger(words);
			return result;
		case "gui":
			PressGui(string.Join(" ", words.Skip(1)));
			break;
		default:
			result = Call(words);
			if (words[0].Contains(".get_")) return result;	// a read takes no game time
			break;
		}
		Run(SETTLE_SECONDS);
		return result;
	}

	// A tap: the pointer goes to the object on screen, then OnMouseDown, a frame, OnMouseUp.
	public static void Tap(GameObject go) { Tap(go, ScreenPoint(go)); }

	static void Tap(GameObject go, Vector3 at) {
		Input.mousePosition = at;
		go.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
		Engine.Step();
		go.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
	}

	// `gui <label>`: the active objects' OnGUI runs once with the button of that label pressed.
	static void PressGui(string label) {
		GUILayout.Press(label);
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>()) go.SendMessage("OnGUI", null, SendMessageOptions.DontRequireReceiver);
		if (GUILayout.waiting == null) return;
		GUILayout.Press(null);
		throw new Exception("no GUI button " + label);
	}

	// An object's point on screen; with no camera on, no object can be touched (as in Unity). A mini-game's camera, while on,
	// draws over the level's: its pieces are touched there.
	static Vector3 ScreenPoint(GameObject go) {
		Player player = UnityEngine.Object.FindObjectOfType<Player>();
		Camera cam = player && player.gameCamera && player.gameCamera.isActiveAndEnabled ? player.gameCamera : Camera.main;
		if (!cam) throw new Exception("no camera is on: nothing can be touched");
		return cam.WorldToScreenPoint(go.transform.position);
	}

	// `<object>` or `<object>@<place>`: the object the touch goes to, the pointer on its screen point or on the place's.
	static GameObject Target(string spec, out Vector3 at) {
		string[] parts = spec.Split('@');
		GameObject go = Find(parts[0]);
		at = ScreenPoint(parts.Length > 1 ? Find(parts[1]) : go);
		return go;
	}

	static GameObject Find(string name) { return GameObject.Find(name) ?? throw new Exception("no active object " + name); }

	// Held fingers by id: each with the object it touched and its screen point. Finger 0 is also the mouse (Unity's emulation).
	static readonly SortedDictionary<int, (GameObject target, Vector2 at)> fingers = new SortedDictionary<int, (GameObject, Vector2)>();

	// `touch <object>[@<place>] [finger]`, `drag <dx> <dy> [finger]`, `lift [finger]`.
	static void Finger(string[] words) {
		int n = words[0] == "drag" ? 3 : words[0] == "touch" ? 2 : 1;
		int id = words.Length > n ? int.Parse(words[n]) : 0;
		if (words[0] != "touch" && !fingers.ContainsKey(id)) throw new Exception("finger " + id + " is not down");
		TouchPhase phase = TouchPhase.Began;
		if (words[0] == "touch") {
			GameObject go = Target(words[1], out Vector3 at);
			fingers[id] = (go, at);
		} else if (words[0] == "drag") {
			fingers[id] = (fingers[id].target, fingers[id].at + new Vector2(Parse<float>(words[1]), Parse<float>(words[2])));
			phase = TouchPhase.Moved;
		} else phase = TouchPhase.Ended;
		(GameObject target, Vector2 point) = fingers[id];
		Touches(id, phase);
		if (id == 0) {
			Input.mousePosition = point;
			if (phase == TouchPhase.Began) target.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
			if (phase == TouchPhase.Ended && target) target.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
		}
		Run(0f);	// the frame that sees the change; then the fingers rest
		if (phase == TouchPhase.Ended) fingers.Remove(id);
		Touches(-1, TouchPhase.Stationary);
		if (phase == TouchPhase.Ended) Run(0f);	// and a frame without the lifted finger (a drop or release is seen then)
	}

	static void Touches(int id, TouchPhase phase) {
		Input.SetTouches(fingers.Select(f => new Touch(f.Key, f.Value.at, f.Key == id ? phase : TouchPhase.Stationary)).ToArray());
	}

	static T Parse<T>(string s) { return (T)Parse(s, typeof(T)); }

	// `<ObjectOrType>.<Method> [args]`: a public method on the active object of that name, else on the first active component of that type.
	static string Call(string[] words) {
		int dot = words[0].LastIndexOf('.');
		if (dot <= 0) throw new Exception("unknown command " + words[0]);
		string target = words[0].Substring(0, dot), method = words[0].Substring(dot + 1);
		string[] args = words.Skip(1).ToArray();
		List<Component> candidates = new List<Component>();
		GameObject go = GameObject.Find(target);
		if (go) candidates.AddRange(go.GetComponents<Component>());
		Type type = typeof(Player).Assembly.GetType(target) ?? typeof(GameObject).Assembly.GetTypes().FirstOrDefault(t => t.Name == target);
		if (type != null && typeof(Component).IsAssignableFrom(type)) candidates.AddRange(UnityEngine.Object.FindObjectsOfType<Component>().Where(type.IsInstanceOfType));
		foreach (Component c in candidates) {
			MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
				.FirstOrDefault(mi => mi.Name == method && mi.GetParameters().Count(p => !p.IsOptional) <= args.Length && mi.GetParameters().Length >= args.Length);
			if (m == null) continue;
			ParameterInfo[] ps = m.GetParameters();
			object[] values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++) values[i] = i < args.Length ? Parse(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
			object r = m.Invoke(c, values);
			if (r is System.Collections.IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
			return r == null || r is System.Collections.IEnumerator ? "ok" : r.ToString();
		}
		throw new Exception("no active " + target + " with a public " + method);
	}

	static object Parse(string s, Type t) {
		if (t.IsEnum) return Enum.Parse(t, s, true);
		if (t == typeof(string)) return s;
		return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}
}
