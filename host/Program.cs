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
			Tap(GameObject.Find(string.Join(" ", words.Skip(1))) ?? throw new Exception("no active object " + words[1]));
			break;
		case "gui":
			PressGui(string.Join(" ", words.Skip(1)));
			break;
		default:
			result = Call(words);
			break;
		}
		Run(SETTLE_SECONDS);
		return result;
	}

	// A tap: the pointer goes to the object on screen, then OnMouseDown, a frame, OnMouseUp.
	public static void Tap(GameObject go) {
		Camera cam = Camera.main;
		if (cam) Input.mousePosition = cam.WorldToScreenPoint(go.transform.position);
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
