// Stand-in for the Unity player loop: scene objects, Awake/OnEnable/Start/Update/LateUpdate/FixedUpdate/OnDisable/OnDestroy,
// coroutines and Invoke, Destroy at the end of the frame, Instantiate, and LoadLevel running the host's scene builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public static partial class Engine {
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static int deferDepth;
		static int pendingLevel = -1;

		// The host's scene builders: LoadLevel(n) runs sceneBuilder(n) once the old scene is gone.
		public static Action<int> sceneBuilder;
		// The length of one frame, chosen by the host.
		public static float frameStep = 1f / 30f;
		// The project's script execution order (host settings): a script of a type here, or of a kind of it, wakes after those
		// with a lower number in the same load; unlisted ones count 0.
		public static readonly Dictionary<Type, int> executionOrder = new Dictionary<Type, int>();
		// Script exceptions are logged as Unity does; tests may ask for them to be thrown instead.
		public static bool rethrow;
		public static readonly List<Exception> errors = new List<Exception>();

		static partial void PhysicsStep();
		static partial void InputEndFrame();
		static partial void ResetServices();

		// Empties the world and starts a new session whose files live under dataPath.
		public static void Reset(string dataPath) {
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			doomed.Clear();
			pendingAwake.Clear();
			deferDepth = 0;
			pendingLevel = -1;
			errors.Clear();
			Time.Reset();
			Application.Reset(dataPath);
			PlayerPrefs.Load();
			ResetServices();
		}

		internal static void ReportError(Exception e) {
			errors.Add(e);
			Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
			if (rethrow) throw new Exception("script error: " + e.Message, e);
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static GameObject[] AllGameObjects() { return objects.FindAll(o => !o.destroyed).ToArray(); }

		internal static IEnumerable<Object> ActiveObjects(Type type) {
			foreach (GameObject go in objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.components.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static IEnumerable<GameObject> Hierarchy(GameObject root) {
			yield return root;
			foreach (Transform child in root.transform.children.ToArray())
				foreach (GameObject go in Hierarchy(child.gameObject)) yield return go;
		}

		// A prefab: kept out of the scene (never active, found or updated) until it is instantiated.
		public static GameObject NewPrefab(string name) {
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		// Builds objects as a scene loader does: every Awake runs after the whole block has set its references.
		public static void Build(Action build) {
			deferDepth++;
			try {
				build();
			} finally {
				deferDepth--;
			}
			if (deferDepth == 0) FlushAwake();
		}

		static void FlushAwake() {
			while (pendingAwake.Count > 0) {
				Component[] list = pendingAwake.OrderBy(c => Order(c.GetType())).ToArray();	// stable: the same order keeps creation order
				pendingAwake.Clear();
				foreach (Component c in list) Awaken(c);
			}
		}

		static int Order(Type t) {
			for (; t != null; t = t.BaseType)
				if (executionOrder.TryGetValue(t, out int order)) return order;
			return 0;
		}

		// Unity's loader fills a new script's serialized fields: plain [Serializable] classes get an instance, arrays and lists an empty one.
		internal static Component CreateComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			Fill(c, 0);
			return c;
		}

		static void Fill(object target, int depth) {
			foreach (FieldInfo f in SerializedFields(target.GetType())) {
				if (f.GetValue(target) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(target, "");
				else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
				else if (IsPlainSerializable(t) && depth < 7) {
					object value = New(t);
					Fill(value, depth + 1);
					f.SetValue(target, value);
				}
			}
		}

		static bool IsPlainSerializable(Type t) {
			return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && t != typeof(string);
		}

		static object New(Type t) {
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] SerializedFields(Type type) {
			if (serialized.TryGetValue(type, out FieldInfo[] found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t.Assembly != typeof(Engine).Assembly; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
				}
			}
			found = list.ToArray();
			serialized[type] = found;
			return found;
		}

		static IEnumerable<FieldInfo> AllFields(Type type) {
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized) yield return f;
		}

		// Awake, then OnEnable, once the object is active (deferred inside Build or Instantiate).
		internal static void Awaken(Component c) {
			if (c.destroyed || c.awoken || c.owner == null) return;
			if (deferDepth > 0) {
				pendingAwake.Add(c);
				return;
			}
			if (!c.owner.activeInHierarchy) return;
			c.awoken = true;
			if (c is MonoBehaviour) Messages.Call(c, "Awake", null, false);
			if (!c.destroyed && c is Behaviour b && b.enabled && c.owner.activeInHierarchy) Enable(c);
		}

		static void Enable(Component c) {
			c.EngineEnabled(true);
			if (c is MonoBehaviour) Messages.Call(c, "OnEnable", null, false);
		}
		static void Disable(Component c) {
			c.EngineEnabled(false);
			if (c is MonoBehaviour) Messages.Call(c, "OnDisable", null, false);
		}

		internal static void ActivationChanged(GameObject go, bool now) {
			List<GameObject> affected = new List<GameObject>();
			Collect(go, affected, true);
			foreach (GameObject o in affected) {
				foreach (Component c in o.components.ToArray()) {
					if (c.destroyed) continue;
					if (now) {
						if (!c.awoken) Awaken(c);
						else if (c is Behaviour b && b.enabled && o.activeInHierarchy) Enable(c);
					} else if (c.awoken) {
						if (c is Behaviour b && b.enabled) Disable(c);
						if (c is MonoBehaviour mb) mb.StopAllCoroutines();
					}
				}
			}
		}
		static void Collect(GameObject go, List<GameObject> into, bool first) {
			if (!first && !go.active) return;
			into.Add(go);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, into, false);
		}

		internal static void EnabledChanged(Behaviour b, bool value) {
			if (value) Enable(b); else Disable(b);
		}

		internal static void QueueDestroy(Object obj, float at) { doomed.Add(new KeyValuePair<Object, float>(obj, at)); }

		internal static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			if (obj is GameObject go) {
				List<GameObject> all = new List<GameObject>(Hierarchy(go));
				bool wasActive = go.activeInHierarchy;
				foreach (GameObject o in all) {
					foreach (Component c in o.components.ToArray()) Retire(c, wasActive && o.activeInHierarchy);
				}
				foreach (GameObject o in all) {
					o.destroyed = true;
					objects.Remove(o);
				}
				go.transform.parentTransform?.children.Remove(go.transform);
				go.transform.parentTransform = null;
			} else if (obj is Transform) {
				Debug.Log("Destroying the transform component is not allowed.");
			} else if (obj is Component comp) {
				Retire(comp, comp.owner != null && comp.owner.activeInHierarchy);
				comp.owner?.components.Remove(comp);
			} else {
				obj.destroyed = true;
			}
		}
		static void Retire(Component c, bool active) {
			if (c.destroyed) return;
			if (c.awoken && active && c is Behaviour b && b.enabled) Disable(c);
			if (c.awoken && c is MonoBehaviour) Messages.Call(c, "OnDestroy", null, false);
			if (c is MonoBehaviour mb) {
				mb.StopAllCoroutines();
				mb.CancelInvoke();
			}
			c.destroyed = true;
		}

		internal static void LoadLevel(int level) { pendingLevel = level; }

		// Clears the scene now (all but DontDestroyOnLoad roots and prefabs) and builds the asked one.
		public static void LoadLevelNow(int level) {
			pendingLevel = -1;
			foreach (GameObject go in objects.ToArray()) {
				if (go.destroyed || go.transform.parentTransform != null || go.keepOnLoad || go.asset) continue;
				DestroyNow(go);
			}
			doomed.RemoveAll(d => d.Key.destroyed);
			Application.loadedLevel = level;
			Time.LevelLoaded();
			if (sceneBuilder != null) Build(() => sceneBuilder(level));
		}

		// One frame of the player loop.
		public static void Step() {
			// What a scene load or a test destroyed between frames is gone before anything starts, as at the end of Unity's load frame.
			DestroyDue();
			Time.Advance(frameStep);
			foreach (Component c in Snapshot()) {
				if (c.started || !c.Running || !c.awoken || !(c is MonoBehaviour)) continue;
				c.started = true;
				Messages.Call(c, "Start", null, false);
			}
			// FixedUpdate and the physics step run once per frame here, unlike Unity, which runs
			// them once for each fixed time step that has passed, zero or more times per frame.
			if (Time.timeScale > 0f) {
				foreach (Component c in Snapshot()) {
					if (!c.Running) continue;
					c.EngineFixedUpdate();
					if (c.started) Messages.Call(c, "FixedUpdate", null, false);
				}
				PhysicsStep();
			}
			foreach (Component c in Snapshot()) if (c.started && c.Running) Messages.Call(c, "Update", null, false);
			foreach (Component c in Snapshot()) {
				if (c is MonoBehaviour mb && !mb.destroyed && mb.owner != null) {
					mb.StepInvokes();
					mb.StepCoroutines();
				}
			}
			foreach (Component c in Snapshot()) if (c.Running) c.EngineUpdate();
			foreach (Component c in Snapshot()) if (c.started && c.Running) Messages.Call(c, "LateUpdate", null, false);
			EndOfFrame();
		}

		public static void Run(float seconds) {
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / frameStep - 1e-4));
			for (int i = 0; i < frames && !Application.quitting; i++) Step();
		}

		static void EndOfFrame() {
			DestroyDue();
			if (pendingLevel >= 0) LoadLevelNow(pendingLevel);
			InputEndFrame();
		}

		static void DestroyDue() {
			foreach (KeyValuePair<Object, float> d in doomed.ToArray()) {
				if (d.Value > Time.time) continue;
				doomed.Remove(d);
				DestroyNow(d.Key);
			}
		}

		static List<Component> Snapshot() {
			List<Component> list = new List<Component>();
			foreach (GameObject go in objects.ToArray()) {
				if (go.destroyed || !go.activeInHierarchy) continue;
				list.AddRange(go.components);
			}
			return list;
		}

		// Instantiate: the whole hierarchy is copied, references inside it point to the copy, then Awake runs.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original.ShallowCopy();
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = null;
			deferDepth++;
			try {
				copy = CloneObject(source, null, map, pairs);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
				foreach (KeyValuePair<Component, Component> p in pairs) p.Value.EngineCloned();
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			} finally {
				deferDepth--;
			}
			if (deferDepth == 0) FlushAwake();
			return (Object)map[original];
		}

		static GameObject CloneObject(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs) {
			GameObject go = new GameObject(src.name, src.transform is RectTransform);
			go.tag = src.tag;
			go.layer = src.layer;
			go.active = src.active;
			map[src] = go;
			Transform t = go.transform;
			map[src.transform] = t;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			if (t is RectTransform rt) rt.sizeDelta = ((RectTransform)src.transform).sizeDelta;
			if (parent != null) {
				t.parentTransform = parent;
				parent.children.Add(t);
			}
			foreach (Component c in src.components) {
				if (c is Transform || c.destroyed) continue;
				Component n = c.GetType().Assembly == typeof(Engine).Assembly ? (Component)c.ShallowCopy() : (Component)Activator.CreateInstance(c.GetType(), true);
				n.NewIdentity();
				n.owner = go;
				n.awoken = n.started = false;
				if (n is MonoBehaviour mb) {
					mb.coroutines = new List<Coroutine>();
					mb.invokes = new List<KeyValuePair<string, float>>();
				}
				if (n is Behaviour b && c is Behaviour cb) b.SetEnabledQuietly(cb.enabled);
				go.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
				pendingAwake.Add(n);
			}
			foreach (Transform child in src.transform.children) CloneObject(child.gameObject, t, map, pairs);
			return go;
		}

		/// <summary>
		/// Unlike Unity's Instantiate, which copies only what its serializer handles, public fields
		/// holding dictionaries, delegates or non-[Serializable] classes are copied here too: Remap
		/// rebuilds dictionaries, and the copy shares the rest with the original.
		/// </summary>
		static void CopyFields(object src, object dst, Dictionary<object, object> map) {
			bool engineType = src.GetType().Assembly == typeof(Engine).Assembly;
			IEnumerable<FieldInfo> fields = engineType ? AllFields(src.GetType()) : SerializedFields(src.GetType());
			foreach (FieldInfo f in fields) {
				if (f.IsInitOnly && !engineType) continue;
				f.SetValue(dst, Remap(f.GetValue(src), map));
			}
		}

		static object Remap(object v, Dictionary<object, object> map) {
			if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
			if (map.TryGetValue(v, out object mapped)) return mapped;
			if (v is Object) return v;
			Type t = v.GetType();
			if (v is Array a) {
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object o in (IList)v) n.Add(Remap(o, map));
				return n;
			}
			if (v is IDictionary d && t.IsGenericType) {
				IDictionary n = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in d) n[e.Key] = Remap(e.Value, map);
				return n;
			}
			if (IsPlainSerializable(t)) {
				object n = New(t);
				map[v] = n;
				CopyFields(v, n, map);
				return n;
			}
			return v;
		}
	}
}
