// Stand-in for UnityEngine.Object: names, Unity's null rule, Destroy, Instantiate, DontDestroyOnLoad, FindObjectOfType.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int nextId = 1;
		int id = nextId++;
		internal bool destroyed;
		string objectName = "";

		public virtual string name {
			get { return objectName; }
			set { objectName = value ?? ""; }
		}

		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) {
			if (IsNull(obj)) return;
			Engine.QueueDestroy(obj, Time.time + t);
		}
		public static void DestroyImmediate(Object obj) {
			if (IsNull(obj)) return;
			Engine.DestroyNow(obj);
		}
		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go == null) return;
			// The stub marks the root of a child object without complaint, while Unity warns that
			// this only works for root objects.
			go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)Engine.Clone(original, position, rotation);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Clone(original, position, rotation);
		}

		public static T FindObjectOfType<T>() where T : Object {
			foreach (Object o in Engine.ActiveObjects(typeof(T))) return (T)o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> found = new List<T>();
			foreach (Object o in Engine.ActiveObjects(typeof(T))) found.Add((T)o);
			return found.ToArray();
		}

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
		internal void NewIdentity() { id = nextId++; destroyed = false; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum SystemLanguage { English, Polish, German, French, Spanish, Russian, Unknown }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Debug {
		// Where the log goes; the host and tests may silence or capture it.
		public static Action<string> sink = s => Console.Error.WriteLine(s);
		public static void Log(object message) { sink?.Invoke(message == null ? "Null" : message.ToString()); }
	}
}

namespace UnityEngine.SceneManagement {
	// Player.cs names this namespace and calls nothing from it.
	static class SceneManagementNamespace { }
}
