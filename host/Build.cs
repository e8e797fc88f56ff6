// The host's scene-building tools: objects, UI objects, texts, clips with events, and blank placeholders for unset references.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Build {
	public static GameObject Obj(string name, Transform parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		// Passing false keeps the new object's default local transform instead of its world
		// placement, so a child starts at its parent's origin.
		if (parent != null) go.transform.SetParent(parent, false);
		// Activation is set after parenting; an object built inactive stays in the hierarchy but
		// its components do not run until something activates it.
		go.SetActive(active);
		return go;
	}

	public static GameObject Ui(string name, Transform parent = null, bool active = true) {
		GameObject go = GameObject.CreateUI(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component {
		// A Graphic such as Text, or a RectTransform itself, gets a UI object; any other component
		// gets a plain one. For example, Add<Text> goes through Ui and Add<Animator> through Obj.
		return (typeof(Graphic).IsAssignableFrom(typeof(T)) || typeof(RectTransform) == typeof(T) ? Ui(name, parent, active) : Obj(name, parent, active)).AddComponent<T>();
	}

	public static Text Text(string name, Transform parent, string text = "") {
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	public static T[] Many<T>(string name, Transform parent, int count) where T : Component {
		T[] list = new T[count];
		// Each name gets its index appended, so Many("number", parent, 6) makes number0 through
		// number5 under one parent.
		for (int i = 0; i < count; i++) list[i] = Add<T>(name + i, parent);
		return list;
	}

	public static GameObject[] Objs(string name, Transform parent, int count, bool active = true) {
		GameObject[] list = new GameObject[count];
		for (int i = 0; i < count; i++) list[i] = Obj(name + i, parent, active);
		return list;
	}

	// A clip whose events call the named functions at the given times.
	public static AnimationClip Clip(string name, float length, params object[] functionsAndTimes) {
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = length;
		// Arguments are read as name and time pairs, and a trailing unpaired argument is ignored.
		// For example, ("counter", 1f, "UseMiss", 1f) adds one event that calls UseMiss at one
		// second.
		for (int i = 0; i + 1 < functionsAndTimes.Length; i += 2)
			clip.AddEvent(new AnimationEvent { functionName = (string)functionsAndTimes[i], time = Convert.ToSingle(functionsAndTimes[i + 1]) });
		return clip;
	}

	public static Animation Anim(GameObject go, params AnimationClip[] clips) {
		// An existing Animation is reused, so repeated calls add their clips to one component.
		Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		// Clips wait for an explicit Play; a caller that wants the clip to start on its own sets
		// playAutomatically on the returned component.
		a.playAutomatically = false;
		foreach (AnimationClip c in clips) a.AddClip(c, c.name);
		return a;
	}

	// Every unset reference of an engine type becomes a blank placeholder under the owner, as a scene
	// object the code reads but this host does not show. References to the game's own scripts and arrays
	// are left to the builders.
	public static void Placeholders(object target, Transform under, int depth = 0) {
		// The walk goes up the base types and stops at the first engine type, so only the game's
		// own classes are scanned, each level once because of DeclaredOnly. Nested [Serializable]
		// plain objects are scanned to three levels deep, with their placeholders also placed
		// under `under`.
		for (Type t = target.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly && t != typeof(object); t = t.BaseType) {
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				// Only fields Unity serializes, public or [SerializeField], and not readonly, are
				// filled.
				if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly) continue;
				object value = f.GetValue(target);
				Type ft = f.FieldType;
				// The bool test also catches destroyed objects, which are non-null references that
				// Unity reports as false.
				if (ft == typeof(GameObject) && (value == null || !(GameObject)value)) f.SetValue(target, Obj(f.Name, under));
				else if (typeof(Component).IsAssignableFrom(ft) && ft.Assembly == typeof(GameObject).Assembly && !ft.IsAbstract && (value == null || !(Component)value)) {
					// Only concrete engine component types are filled. A Transform comes from a
					// plain object, a RectTransform from a UI object, Graphic and UnityEngine.UI
					// types are added to a UI object, and anything else is added to a plain one.
					if (ft == typeof(Transform)) f.SetValue(target, Obj(f.Name, under).transform);
					else if (ft == typeof(RectTransform)) f.SetValue(target, Ui(f.Name, under).GetComponent<RectTransform>());
					else if (typeof(Graphic).IsAssignableFrom(ft) || ft.Namespace == "UnityEngine.UI") f.SetValue(target, Ui(f.Name, under).AddComponent(ft));
					else f.SetValue(target, Obj(f.Name, under).AddComponent(ft));
				} else if (value != null && depth < 3 && ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(UnityEngine.Object).IsAssignableFrom(ft))
					Placeholders(value, under, depth + 1);
			}
		}
	}
}
