// Stand-in for UnityEngine's Handheld movie player and the Android Java bridge: no device, calls are logged and recorded; java.io.File.exists reads the real file.
using System.Collections.Generic;

namespace UnityEngine {
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class Handheld {
		// For tests: the last movie asked for.
		public static string lastMovie;

		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) {
			lastMovie = path;
			Debug.Log("Handheld.PlayFullScreenMovie " + path + " (" + controlMode + ")");
			return true;
		}
	}

	public class AndroidJavaObject {
		// One call on the Java side: class, member ("<init>" for a constructor) and arguments.
		public class JavaCall {
			public readonly string className, member;
			public readonly object[] args;
			public JavaCall(string className, string member, object[] args) {
				this.className = className;
				this.member = member;
				this.args = args;
			}
			public override string ToString() { return className + "." + member + "(" + string.Join(", ", args) + ")"; }
		}

		// For tests: every call made on any Java object, in order.
		public static readonly List<JavaCall> calls = new List<JavaCall>();

		public readonly string className;
		readonly object[] initArgs = new object[0];

		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
			initArgs = args ?? new object[0];
			Record("<init>", args);
		}
		// A class handle or a returned proxy: nothing is constructed on the Java side.
		protected AndroidJavaObject(bool handleOnly, string className) {
			this.className = className;
		}

		public void Call(string methodName, params object[] args) { Record(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Result<T>(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(methodName, args); }
		public T GetStatic<T>(string fieldName) { return Result<T>(fieldName, new object[0]); }
		public override string ToString() { return className; }

		void Record(string member, object[] args) {
			JavaCall call = new JavaCall(className, member, args ?? new object[0]);
			calls.Add(call);
			Debug.Log("AndroidJavaObject " + call);
		}

		// No device answers: a Java object result is a new proxy named after where it came from, anything else is default;
		// only java.io.File's exists() looks at the real file its path names.
		T Result<T>(string member, object[] args) {
			Record(member, args);
			if (className == "java.io.File" && member == "exists" && typeof(T) == typeof(bool))
				return (T)(object)(initArgs.Length > 0 && initArgs[0] is string path && System.IO.File.Exists(path));
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(false, className + "." + member);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(false, className) { }
	}
}
