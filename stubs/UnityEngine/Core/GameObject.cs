// Stand-in for UnityEngine.GameObject: components, activity, tags, layers, messages by name and the scene searches.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool keepOnLoad;
		internal bool asset;
		Transform tr;
		string objectTag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		// The RectTransform variant is the host's: UI objects carry a RectTransform instead of a Transform.
		internal GameObject(string name, bool rect) {
			this.name = name;
			tr = rect ? new RectTransform() : new Transform();
			tr.Attach(this);
			components.Add(tr);
			Engine.Register(this);
		}
		public static GameObject CreateUI(string name) { return new GameObject(name, true); }

		public Transform transform { get { return tr; } }
		internal void SetTransform(Transform t) { tr = t; }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag in this stub, while Unity throws when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag { get { return objectTag; } set { objectTag = value ?? "Untagged"; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get {
				if (destroyed) return false;
				Transform t = tr;
				for (; ; t = t.parentTransform) {
					if (!t.gameObject.active) return false;
					if (t.parentTransform == null) return !t.gameObject.asset;
				}
			}
		}

		public void SetActive(bool value) {
			if (active == value || destroyed) return;
			bool was = activeInHierarchy;
			active = value;
			bool now = activeInHierarchy;
			if (was != now) Engine.ActivationChanged(this, now);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			if (type == typeof(RectTransform)) return MakeRect();
			Component c = Engine.CreateComponent(type);
			if (c is Transform) throw new InvalidOperationException("a GameObject has one Transform");
			c.Attach(this);
			components.Add(c);
			Engine.Awaken(c);
			return c;
		}

		// As in Unity, asking for a RectTransform turns the Transform into one, keeping its place in the hierarchy.
		RectTransform MakeRect() {
			if (tr is RectTransform rt) return rt;
			rt = new RectTransform();
			rt.Attach(this);
			rt.localPosition = tr.localPosition;
			rt.localRotation = tr.localRotation;
			rt.localScale = tr.localScale;
			rt.parentTransform = tr.parentTransform;
			rt.children = tr.children;
			foreach (Transform c in rt.children) c.parentTransform = rt;
			if (rt.parentTransform != null) rt.parentTransform.children[rt.parentTransform.children.IndexOf(tr)] = rt;
			components[components.IndexOf(tr)] = rt;
			tr = rt;
			return rt;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() {
			List<T> found = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T t) found.Add(t);
			return found.ToArray();
		}
		public T GetComponentInChildren<T>() {
			foreach (T t in GetComponentsInChildren<T>()) return t;
			return default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> found) {
			if (!includeInactive && !go.activeInHierarchy) return;
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, found);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				if (Messages.Call(c, methodName, value, true)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name) {
			if (name == null) return null;
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject go in Engine.AllGameObjects()) {
				if (!go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
				Transform t = go.transform;
				bool matches = true;
				for (int i = path.Length - 2; i >= 0 && matches; i--) {
					t = t.parent;
					matches = t != null && t.name == path[i];
				}
				if (matches) return go;
			}
			return null;
		}
		/// <summary>
		/// A tag that is not defined just finds nothing here, giving null or an empty array below,
		/// whereas Unity throws for it.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject go in Engine.AllGameObjects()) if (go.activeInHierarchy && go.tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.AllGameObjects()) if (go.activeInHierarchy && go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}
}
